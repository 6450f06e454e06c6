/*
 * Virtual joystick. While FreeMove is on, drag events move the knob within a 180-unit radius, each
 * frame sets Direction to -1, 0 or 1, and the escape button is hidden. When FreeMove is off, the
 * escape button is shown and Direction is left as it was.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JoyStick_Script : MonoBehaviour {

	public GameObject Stick;
	public GameController_Script GameController;

	public int Direction;

	public GameObject EscapeBtn;

	public void OnDrag() {
		if (GameController.FreeMove == true) {
			// Clamps the knob: a pointer 300 units away puts it 180 units out along the same line,
			// while a closer pointer puts it right under the pointer.
			if (Vector2.Distance (this.gameObject.transform.position, Input.mousePosition) > 180) {
				Stick.transform.localPosition = (Input.mousePosition - gameObject.transform.position).normalized * 180;
			} else {
				Stick.transform.localPosition = (Input.mousePosition - gameObject.transform.position).normalized * Vector2.Distance (Input.mousePosition, gameObject.transform.position);
			}
		}
	}

	public void OnEndDrag() {
		if (GameController.FreeMove == true) {
			Direction = 0;
			Stick.transform.localPosition = new Vector2(0, 0);
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (GameController.FreeMove == true) {
			// A knob at the base centre means no turn. Otherwise, the sign of the cross product's
			// z between the ship's facing (Core to Front) and the pointer offset picks the side.
			// If z is exactly 0, Direction keeps its previous value.
			if (gameObject.transform.position - Stick.transform.position == new Vector3(0, 0, 0)) {
				Direction = 0;
			}
			else if(Vector3.Cross(GameController.Front.transform.position - GameController.Core.transform.position, Input.mousePosition - gameObject.transform.position).z < 0) {
				Direction = -1;
			}
			else if(Vector3.Cross(GameController.Front.transform.position - GameController.Core.transform.position, Input.mousePosition - gameObject.transform.position).z > 0) {
				Direction = 1;
			}
			EscapeBtn.SetActive(false);
		}
		else {
			EscapeBtn.SetActive(true);
		}
	}
}
