using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class menu : MonoBehaviour {

	public static GameObject bgsound;
	public InputField[] username;
	public Button singlebtn;
	public Button[] playbtn;

	void Start () {
		if (bgsound == null) {
			bgsound = GameObject.Find("bgsound");
			DontDestroyOnLoad(bgsound);
		}
		singlebtn.onClick.AddListener(() => {startgame (2, "single");});
		playbtn[0].onClick.AddListener(() => {startgame (2, "play");});
		playbtn[1].onClick.AddListener(() => {startgame (3, "play");});
		playbtn[2].onClick.AddListener(() => {startgame (4, "play");});
		playbtn[3].onClick.AddListener(() => {startgame (5, "play");});
	}

	/// <summary>
	/// Stores the player count and the names of those players from the name fields in order, then
	/// loads the game's scene.
	/// </summary>
	void startgame (int playerno, string scene) {
		PlayerPrefs.SetInt("playerno", playerno);
		for (int i = 0; i < playerno; i++) {
			PlayerPrefs.SetString("p" + (i + 1) + "username", username[i].text);
		}
		SceneManager.LoadScene(scene);
	}
}
