// The start: loads the scene from a roster file, then runs each typed command (see Scene.Command).
using System;
using System.IO;

Scene scene = new Scene (File.ReadAllLines (args.Length > 0 ? args[0] : Path.Combine (AppContext.BaseDirectory, "roster.txt")));
Console.WriteLine (scene.Status ());
string line;
while ((line = Console.ReadLine ()) != null)
    Console.WriteLine (scene.Command (line));
