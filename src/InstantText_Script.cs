/*
 * Shows a "+value" label that slides right for about half a second, then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class InstantText_Script : MonoBehaviour {

	public Text TextObject;
	public int TextVal = 100;
	public float Count = 0.5f;
	
	// Use this for initialization
	void Start () {
		TextObject.text = "+" + Convert.ToString(TextVal);
	}
	
	// Update is called once per frame
	void Update () {
		// The step is one unit per frame, not scaled by time, so the distance travelled depends on
		// frame rate.
		if( Count >= 0) {
		gameObject.transform.position = new Vector2(gameObject.transform.position.x + 1.0f, gameObject.transform.position.y);
		}
		else {
			Destroy(gameObject);
		}
		Count -= Time.deltaTime;
	}
}
