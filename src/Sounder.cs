/*
 * Plays a named sound effect whenever any code broadcasts "play sound" with a name string.
 */
using UnityEngine;

public class Sounder : MonoBehaviour {

	public AudioSource source;
	public AudioClip selecting;
	public AudioClip returning;
	public AudioClip time;
	public AudioClip score;
	public AudioClip reload;

	// Use this for initialization
	void OnEnable () {
		Messenger<string>.AddListener ("play sound", playSound);
	}
	
	void OnDestroy() {
		Messenger<string>.RemoveListener ("play sound", playSound);
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Each if is tested separately. A name that matches none keeps the previous clip, and Play
	/// restarts the source with that clip.
	/// </summary>
	public void playSound(string str) {
		if(str.Equals("select"))
			source.clip = selecting;
		if(str.Equals("score"))
			source.clip = score;
		if(str.Equals("time"))
			source.clip = time;
		if(str.Equals("return"))
			source.clip = returning;
		if(str.Equals("reload"))
			source.clip = reload;
		source.Play ();
	}
}
