/*
 * Scales the Text font size once, in proportion to screen width, with 800 pixels as the base. Size
 * 20 at width 1200 gives 20 * 1200 / 800 = 30, using integer math that rounds down.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextScaleCorrection : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Text>().fontSize = GetComponent<Text>().fontSize * Screen.width / 800;
	}
	
}
