using UnityEngine;
using UnityEngine.UI;

public class MainMenuStart : MonoBehaviour {

	const int SECONDS_IN_DAY = 86400;

	public GameObject mainMenu;
	public GameTimer timer;
	public FeedbackController Feedback;
	public Button ButtonMenuFeedback;
	public Button ButtonMenuNoAds;

	void Awake()
	{
		LocalNotificationsManager.ClearAll();
		// Picks one name from the lower half and one from the upper half so the two always differ.
		// Random.Range with ints excludes the maximum, so it is given the length. A roster of fewer
		// than two entries breaks the ranges.
		string titleWho = "Who's older? [p1] or [p2]? Come back and play to find out.";
		int from = List.instance.itemList.Length / 2;
		int index = Random.Range(0, from);
		int index2 = Random.Range(from, List.instance.itemList.Length);
		string titleName1 = List.instance.itemList[index].Name;
		string titleName2 = List.instance.itemList[index2].Name;
		titleWho = titleWho.Replace("[p1]", titleName1).Replace("[p2]", titleName2);
		Debug.Log("NOTIF -> " + string.Format("[{0},{1}] & [{2},{3}] ->[{4},{5}] -> {6}",
			0, from, from, List.instance.itemList.Length - 1, index, index2, titleWho));
		// Pending notifications are cleared above, so only this reminder, due one day later, stays
		// scheduled.
		Progress.settings.NotificationID = LocalNotificationsManager.ScheduleLocalNotification("Who's Older?", titleWho, SECONDS_IN_DAY);


	}
	
	void OnEnable () {

		ButtonMenuFeedback.onClick.AddListener(OnMenuFeedback);
		ButtonMenuNoAds.onClick.AddListener(OnMenuNoAds);
		Singleton<GameManager>.Instance.SetState(GameManager.State.Menu);

	}

	void OnDisable()
	{
		ButtonMenuFeedback.onClick.RemoveAllListeners();
		ButtonMenuNoAds.onClick.RemoveAllListeners();
	}
	void OnMenuNoAds() {
		Singleton<InAppController>.Instance.BuyNoAds ();
	}
	void OnMenuFeedback () {
		Feedback.ShowSubmit ();
	}

	void Start () {
		mainMenu.SetActive(true);
	}

	public void StartGame () {
		AdNetworks.instance.ShowBanner ();
		PlayManager.instance.NewMatch (true);
		AudioManager.instance.Play (PlayManager.instance.SndStartNewGame);
		PlayManager.instance.RateUsManager.Hide ();
		SideMenuController.OnGameplayStartAct ();
		mainMenu.SetActive (false);

		// Order kept as written: start the timer, then reset it fully.
		timer.StartTimer(true);
		timer.FullResetTimer();
	}
}
