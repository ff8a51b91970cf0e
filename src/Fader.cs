/*
 * Tints a shape's material against a remembered base color: fade sets alpha to 0.3, highlight
 * raises green and blue by 0.3, and false restores the base. setOriginalColor must run once the
 * material color is final, as Supremum.spawnShapes does.
 */
using UnityEngine;

public class Fader : MonoBehaviour {

	Color originalColor;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setOriginalColor() {
		originalColor = renderer.material.color;
	}

	public void fade(bool fading) {
		if (fading) {
			Color transparency = originalColor;
			transparency.a = 0.3f;

			renderer.material.SetColor("_Color", transparency);
		}
		else {
			renderer.material.SetColor("_Color", originalColor);
		}
	}

	public void highlight(bool high) {
		if (high) {
			Color newColor = renderer.material.color;
			// Built from originalColor, not the current color, so repeated calls don't stack:
			// green 0.5 becomes 0.8 each time.
			newColor.g = originalColor.g + 0.3f;
			newColor.b = originalColor.b + 0.3f;
			
			renderer.material.SetColor("_Color", newColor);

		} else {
			renderer.material.SetColor("_Color", originalColor);
		}
	}
}
