/*
 * Runs the in-game HUD and countdown. Messenger events add points and seconds, and Update
 * subtracts frame time and loads the "over" scene once the timer runs out. OnGUI draws the hint,
 * score, time and crosshair. Points are also saved to PlayerPrefs under "points" for the game-over
 * screen.
 */
using UnityEngine;

public class GUIscript : MonoBehaviour {

	public GUIStyle style;
	public GUIStyle pointsStyle;
	public GUIStyle timeStyle;

	public Texture crosshair;

	public Transform TEST;
	Vector3 screenTESTpos;

	public float startTime;

	bool lockCursor = true;

	int points;

	float time;

	void OnEnable() {
		Messenger<int>.AddListener("point", addPoint);
		Messenger.AddListener("reset time", resetTime);
		Messenger<int>.AddListener("add time", addTime);
	}

	/// <summary>
	/// Paired with the adds in OnEnable, so a later game's points don't reach this destroyed GUI.
	/// </summary>
	void OnDestroy() {
		Messenger<int>.RemoveListener("point", addPoint);
		Messenger.RemoveListener("reset time", resetTime);
		Messenger<int>.RemoveListener("add time", addTime);
	}

	// Use this for initialization
	void Start () {
		resetTime ();
	}
	
	// Update is called once per frame
	void Update () {
		Screen.lockCursor = lockCursor;
		// At or below zero the else branch loads "over" and clamps time to zero; a startTime of 0
		// reaches it on the first frame.
		if (time > 0f) {
			time -= Time.deltaTime;
		}
		else {
			Application.LoadLevel("over");
			time = 0;
		}
	}

	void OnGUI() {
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "R: time for shapes", style);
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Suprema: " + points, pointsStyle);
		// The cast truncates, so 9.7 seconds shows as 9.
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Time: " + (int) time, timeStyle);
		// The texture's top-left corner, not its center, sits at the screen center.
		GUI.DrawTexture( new Rect( Screen.width / 2 , Screen.height / 2, crosshair.width, crosshair.height), crosshair);
	}

	public void addPoint(int point) {
		Messenger<string>.Broadcast("play sound", "score");
		points += point;
		PlayerPrefs.SetInt("points", points);
	}

	public void resetTime() {
		time = startTime;
	}

	public void addTime(int t) {
		// A negative t, such as Gameflow's -10, can take time below zero, and the next Update then
		// changes scene.
		time += t;
	}
}
