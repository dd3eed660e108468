// Stand-in for the engine's UI (UnityEngine.UI): only the members the game's scripts and the
// example use. Clicks come from the host through onClick.Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI;

public class Button : Component {
    public class ButtonClickedEvent {
        readonly List<Action> listeners = new ();
        public void AddListener (Action call) { listeners.Add (call); }
        public void RemoveAllListeners () { listeners.Clear (); }
        public void Invoke () { Array.ForEach (listeners.ToArray (), call => call ()); }
    }
    public ButtonClickedEvent onClick = new ButtonClickedEvent ();
    public bool interactable = true;
    public Image image;
}

public class Text : Component {
    public string text;
    public Color color = new Color (1, 1, 1, 1);
}

public class Image : Component {
    public Color color = new Color (1, 1, 1, 1);
}

public class RawImage : Component {
    public Texture texture;
}
