using UnityEngine;

public class MenuGUI : MonoBehaviour {

	public GUIStyle menuStyle1;
	public GUIStyle menuStyle2;
	public GUIStyle menuStyle3;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Releasing Jump, shown on screen as space, opens the instruction scene.
		if (Input.GetButtonUp("Jump")) {
			Application.LoadLevel("info");
		}
	}

	void OnGUI() {
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "SUPREMA", menuStyle1);
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "- space -", menuStyle2);
	}
}
