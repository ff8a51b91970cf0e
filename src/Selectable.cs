using UnityEngine;

public class Selectable : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnMouseOver() {
		highlightShapes (true);
		if (Input.GetMouseButtonUp (0)) {
			// Sends the parent frame, not this object. A click counts only if released while over
			// this collider.
			Messenger<Transform>.Broadcast("select", transform.parent.transform);
		}
	}

	void OnMouseExit() {
		highlightShapes (false);
	}

	void highlightShapes(bool high) {
		// fade(true) makes the whole frame's shapes translucent while hovered.
		Fader[] fader = transform.parent.GetComponentsInChildren<Fader>();
		foreach(Fader f in fader) {
			f.fade(high);
		}
	}
}
