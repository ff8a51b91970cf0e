/*
 * Shows the game-over screen as three full-screen labels, with the middle one rebuilt every frame
 * from the "points" PlayerPrefs value that GUIscript writes. Releasing Jump loads the scene named
 * by nextLevel.
 */
using UnityEngine;

public class GameOverGUI : MonoBehaviour {

	public GUIStyle menuStyle1;
	public GUIStyle menuStyle2;
	public GUIStyle menuStyle3;

	public string text1;
	public string text2;
	public string text3;

	public string nextLevel;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		text2 = "Suprema extruded: " + PlayerPrefs.GetInt ("points");
		if (Input.GetButtonUp("Jump")) {
			Application.LoadLevel(nextLevel);
		}
	}

	void OnGUI() {
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), text1, menuStyle1);
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), text2, menuStyle2);
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), text3, menuStyle3);
	}
}
