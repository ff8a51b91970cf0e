/*
 * Shows a screen of three full-screen text labels and loads nextLevel when Jump is released. If
 * text1 is left empty, Start fills in the rules text for the three-item match that SupSelector
 * checks.
 */
using UnityEngine;

public class QuoteGUI : MonoBehaviour {

	public GUIStyle menuStyle1;
	public GUIStyle menuStyle2;
	public GUIStyle menuStyle3;
	
	public string text1;
	public string text2;
	public string text3;
	
	public string nextLevel;

	// Use this for initialization
	void Start () {
		// A null text1 fails this comparison and stays null; only an exactly empty string gets the
		// default.
		if (text1 == string.Empty) {
			text1 = "Trawling the nets of the horizon has gathered a mass of primal shapes. Clean up this decadent abundance of geometry. " +
				"\n\nSalvation comes in threes. Yet clarity is found in individuality. " +
				"Select three items to form a supremum, they come in three colors, three shapes, and in sets of three sizes. " +
				"All must match or all must differ. Respectively.";
		}
	}
	
	// Update is called once per frame
	void Update () {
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
