/*
 * Collects the player's picks into three slots and scores them. Each "select" event fills the next
 * free slot, hides and disables the picked Supremum, and puts a shrunken copy on the matching
 * plate. When all three slots are full the set is checked, and a match gives a point and five
 * seconds and destroys the picks. A right click puts every pick back.
 */
using UnityEngine;

public class SupSelector : MonoBehaviour {

	public Transform[] plates;

	/// <summary>
	/// Slot i uses plates[i], so plates needs at least three entries.
	/// </summary>
	Transform[] selectedItems = new Transform[3];

	void OnEnable() {
		Messenger<Transform>.AddListener("select", selecting);
	}
	
	void OnDestroy() {
		Messenger<Transform>.RemoveListener("select", selecting);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonUp (1)) {
			Messenger<string>.Broadcast("play sound", "return");
			clearSelection();
		}
	}

	void clearSelection() {
		foreach (Transform t in selectedItems) {
			if (t != null) {
				BoxCollider col = t.GetComponentInChildren<BoxCollider>();
				if (col != null) {
					col.enabled = true;
				}
				
				MeshRenderer[] renders = t.GetComponentsInChildren<MeshRenderer>();
				
				foreach (MeshRenderer m in renders) {
					m.enabled = true;
				}
			}
		}
		
		selectedItems = new Transform[3];
		
		foreach (Transform t in plates) {
			// Child 1 is taken to be the copy added by selecting, and child 0 is left in place.
			if (t.GetChildCount() > 1) {
				Destroy(t.GetChild(1).gameObject);
			}
		}
	}

	public void selecting(Transform selected) {
		for(int i = 0; i < selectedItems.Length; i++) {
			if (selectedItems[i] == null) {
				selectedItems[i] = selected;
				
				BoxCollider col = selected.GetComponentInChildren<BoxCollider>();
				if (col != null) {
					// Disabling the collider stops the same object from being clicked into a
					// second slot.
					col.enabled = false;
				}

				Transform t = (Transform) Instantiate(selected);
				t.parent = plates[i];
				t.transform.position = plates[i].transform.position;
				t.transform.rotation = plates[i].transform.rotation * Quaternion.Euler(new Vector3(0, 90, 0));
				// Subtracts from the copy's scale, so a scale of 1 becomes 0.01.
				t.transform.localScale -= new Vector3(0.99f, 0.99f, 0.99f);

				MeshRenderer[] renders = selected.GetComponentsInChildren<MeshRenderer>();

				foreach (MeshRenderer m in renders) {
					m.enabled = false;
				}

				Messenger<string>.Broadcast("play sound", "select");
				break;
			}
		}
		// If all slots were already full, nothing is filled and the same three are checked again.
		if (haveThree ()) {
			checkForMatch();
		}
	}

	void checkForMatch() {

		// Each attribute value is 1, 2 or 5. Three equal values sum to 3, 6 or 15, and three
		// different ones to 1+2+5 = 8. A mixed set such as 1+1+2 = 4 gives a sum not in this list.
		System.Collections.Generic.List<int> validSets = new System.Collections.Generic.List<int>();
		validSets.Add (3);
		validSets.Add (6);
		validSets.Add (8);
		validSets.Add (15);


		Supremum[] supremum = new Supremum[3];

		int shapeVal = 0;
		int colorVal = 0;
		int countVal = 0;
		for (int i = 0; i < supremum.Length; i++) {
			supremum[i] = (Supremum) selectedItems[i].GetComponent("Supremum");
			supremum[i].dumpInfo();

			shapeVal += supremum[i].getShapeVal();
			colorVal += supremum[i].getColourVal();
			countVal += supremum[i].getCountVal();

		}
		if (validSets.Contains (shapeVal) && validSets.Contains (colorVal) && validSets.Contains (countVal)) {
			match ();
		} else {
			noMatch ();
		}

	}

	/// <summary>
	/// A failed set stays selected until a right click clears it.
	/// </summary>
	void noMatch() {
		Debug.Log ("Not a match...");
	}

	void match() {
		Messenger<int>.Broadcast("point", 1);
		Messenger<int>.Broadcast("add time", 5);
		foreach (Transform selected in selectedItems) {
			Destroy(selected.gameObject);
		}
		clearSelection();
	}

	bool haveThree() {
		for(int i = 0; i < selectedItems.Length; i++) {
			if (selectedItems[i] == null) {
				return false;
			}
		}
		return true;
	}
}
