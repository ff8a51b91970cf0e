/*
 * Spawns two rings of Supremum objects around this object's position, then broadcasts "spawn
 * shapes" so each one rolls its random contents. Start also zeroes the saved "points" score.
 * Pressing R costs ten seconds through the "add time" event, plays the reload sound and replaces
 * every Supremum in the scene with a new set.
 */
using UnityEngine;

public class Gameflow : MonoBehaviour {

	public int supremaCount;
	public int supremaCircleRadius;
	public int supremaCircleHeight;

	public GameObject supremumPrefab;

	GameObject[] suprema;

	// Use this for initialization
	void Start () {
		suprema = new GameObject[supremaCount * 2];
		spawnSupremaCircle ();

		PlayerPrefs.SetInt("points", 0);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonUp ("R")) {
			Messenger<int>.Broadcast("add time", -10);
			Messenger<string>.Broadcast("play sound", "reload");
			newSuprema ();
		}
	}

	void newSuprema() {
		Supremum[] shapeFramesArray = ((Supremum[]) FindObjectsOfType(typeof(Supremum)));
		foreach(Supremum frame in shapeFramesArray) {
			Destroy(frame.gameObject);
		}
		suprema = new GameObject[supremaCount * 2];
		spawnSupremaCircle ();
	}

	void spawnSupremaCircle() {
		for (int i = 0; i < supremaCount; i++) {
			
			// The integer division happens before conversion to float: with 7 suprema, i = 1 gives
			// 360*1/7 = 51, not 51.43.
			float angle = 360 * i / supremaCount;
			float x = Mathf.Cos(angle * Mathf.Deg2Rad);
			float z = Mathf.Sin(angle * Mathf.Deg2Rad);
			
			float x2 = x * supremaCircleRadius + transform.position.x;
			float z2 = z * supremaCircleRadius + transform.position.z;
			
			// The first ring's heights vary by up to 7 units either way, and each object gets a
			// random roll about the axis it faces along.
			float dy = Random.Range(-7f, 7f);
			
			Vector3 position = new Vector3(x2, supremaCircleHeight + dy, z2);
			
			Vector3 direction = transform.position - position;
			
			Quaternion rotation = Quaternion.LookRotation(direction);
			
			Quaternion randomSpin = Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360)));
			rotation = rotation * randomSpin;
			
			suprema[i] = (GameObject) Instantiate(supremumPrefab, position, rotation);
		}
		
		for (int i = 0; i < supremaCount; i++) {
			
			// The second ring is turned 20 degrees and raised 25 units from the first, with no
			// height jitter or roll. It fills array slots supremaCount and up.
			float angle = (360 * i / supremaCount) + 20;
			float x = Mathf.Cos(angle * Mathf.Deg2Rad);
			float z = Mathf.Sin(angle * Mathf.Deg2Rad);
			
			float x2 = x * supremaCircleRadius + transform.position.x;
			float z2 = z * supremaCircleRadius + transform.position.z;
			Vector3 position = new Vector3(x2, supremaCircleHeight + 25, z2);	
			
			Vector3 direction = transform.position - position;
			
			Quaternion rotation = Quaternion.LookRotation(direction);
			
			suprema[i+supremaCount] = (GameObject) Instantiate(supremumPrefab, position, rotation);
		}

		// Sent only after both rings exist, so every new Supremum has registered its listener in
		// OnEnable.
		Messenger.Broadcast("spawn shapes");
	}
}
