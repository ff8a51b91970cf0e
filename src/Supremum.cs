/*
 * Gives one supremum frame a random count, shape and colour when "spawn shapes" is broadcast, and
 * places that many copies of the chosen shape on its hinges. The choices are exposed as match
 * values for SupSelector. The Faders on the new shapes then record their colours.
 */
using UnityEngine;

public class Supremum : MonoBehaviour {

	public Transform frame;
	public Transform[] hinges;

	public Material[] colors;
	public GameObject[] shapes;
	
	GameObject[] instShapes = new GameObject[3];

	int count;
	int color;
	int shape;
	
	void OnEnable() {
		Messenger.AddListener("spawn shapes", spawnShapes);
	}
	
	void OnDestroy() {
		Messenger.RemoveListener ("spawn shapes", spawnShapes);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Maps shape 0, 1 and 2 to 1, 2 and 5, so that sums over three pieces tell all-same from
	/// all-different; getColourVal uses the same mapping.
	/// </summary>
	public int getShapeVal() {
		int shapeVal;
		if (shape != 2)
			shapeVal = shape + 1;
		else 
			shapeVal = 5;
		return shapeVal;
	}

	public int getColourVal() {
		int colourVal;
		if (color != 2)
			colourVal = color + 1;
		else
			colourVal = 5;
		return colourVal;
	}

	/// <summary>
	/// count runs from 1 to 3, giving 1, 2 and 5.
	/// </summary>
	public int getCountVal() {
		int countVal;
		if (count-1 != 2)
			countVal = count;
		else
			countVal = 5;
		return countVal;
	}

	public void dumpInfo() {
		Debug.Log ("Count: " + count + "  Color: " + color + "  Shape: " + shape);
	}

	public void spawnShapes() {
		// The int form of Random.Range excludes the upper bound, so count is 1 to 3 and shape and
		// color are 0 to 2. hinges, shapes and colors therefore need at least three entries.
		count = Random.Range (0, 3) + 1;
		shape = Random.Range (0, 3);
		color = Random.Range (0, 3);
		
		for (int i = 0; i < count; i++) {
			instShapes[i] = (GameObject) Instantiate(shapes[shape], hinges[i].position, hinges[i].rotation);
			instShapes[i].renderer.material = colors[color];
			instShapes[i].transform.parent = hinges[i];
			
			float shapex = 0;
			float shapey = 0;
			float shapez = 0;
			
			// Each shape kind gets its own random stretch of x and y scale. Kinds 1 and 2 also
			// have a one-in-three chance of a roll, and case 1's int range gives -45 to 44
			// degrees.
			switch (shape) {
				
			case 0:
				shapex = Random.Range(-2f, 2f);
				shapey = Random.Range(-2f, 2f);
				break;
				
			case 1:
				shapex = Random.Range(-0.05f, 0.5f);
				shapey = Random.Range(-0.1f, 0.1f);
				if (Random.Range(0, 3) == 0) {
					shapez = Random.Range(-45, 45);
				}
				break;
				
			case 2:
				shapex = Random.Range(-0.1f, 0.1f);
				shapey = Random.Range(-0.1f, 0.1f);
				if (Random.Range(0, 3) == 0) {
					shapez = Random.Range(0, 360);
				}
				break;
			}
			instShapes[i].transform.rotation = instShapes[i].transform.rotation * Quaternion.Euler(new Vector3(0, 0, shapez));
			instShapes[i].transform.localScale += new Vector3(shapex,shapey,0);
		}
		// Runs after the materials are assigned, so each Fader stores the final shape colour.
		Fader[] faders = this.transform.GetComponentsInChildren<Fader>();
		foreach(Fader f in faders) {
			f.setOriginalColor();
		}
	}

}
