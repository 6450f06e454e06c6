/*
 * Points an on-screen marker from the ship toward a planet. Each frame it sits 400 units from the
 * centre along the ship-to-planet direction and turns to face that way. Its icon shrinks with
 * distance and vanishes when the ship is within 6 units.
 */
using UnityEngine;
using UnityEngine.UI;

public class Navigation_Script : MonoBehaviour {

	public Transform PlanetPos;
	public Image PlanetImg;
	public Image DirectionImg;
	public GameObject PlanetImgObj;

	public int PlanetType;

	public GameManager_Script Manager;
	public GameObject Ship;

	// Use this for initialization
	void Start () {
		Manager = GameObject.Find("Main Camera").GetComponent<GameManager_Script>();
		Ship = GameObject.Find("Ship");

		PlanetImg.GetComponent<Image>().sprite = Manager.PlanetImg[PlanetType];
	}

	void Update () {
		gameObject.transform.localPosition = (PlanetPos.position - Ship.transform.position).normalized * 400;

		// Vector2.Angle is unsigned (0 to 180), so the cross product's z decides left or right.
		// When the planet is straight above or below, z is 0 and the previous rotation is kept.
		if (Vector3.Cross (Vector3.up, PlanetPos.position - Ship.transform.position).z < 0) {
			gameObject.transform.rotation = Quaternion.Euler(0, 0, -Vector2.Angle(Vector2.up, PlanetPos.position - Ship.transform.position));
		}

		if (Vector3.Cross (Vector3.up, PlanetPos.position - Ship.transform.position).z > 0) {
			gameObject.transform.rotation = Quaternion.Euler(0, 0, Vector2.Angle(Vector2.up, PlanetPos.position - Ship.transform.position));
		}

		if (Vector2.Distance (Ship.transform.position, PlanetPos.position) > 25) {
			PlanetImg.color = new Color(1, 1, 1, 1);
			DirectionImg.color = new Color(1, 1, 1, 1);
			PlanetImgObj.GetComponent<RectTransform> ().localScale = new Vector3 (0.6f, 0.6f, 1.0f);
		}
		else if (Vector2.Distance (Ship.transform.position, PlanetPos.position) < 6) {
			PlanetImg.color = new Color(1, 1, 1, 0);
			DirectionImg.color = new Color(1, 1, 1, 0);
		}
		else {
			PlanetImg.color = new Color(1, 1, 1, 1);
			DirectionImg.color = new Color(1, 1, 1, 1);
			// Linear scale between 6 and 25 units. At 25 it gives 1.1263 - 0.5 = 0.6263, close to
			// the fixed 0.6 used beyond that, and at 6 it gives 1.0063.
			float DistanceScale = (-0.0002f * (Vector2.Distance (Ship.transform.position, PlanetPos.position) * 100) + 1.1263f);
			PlanetImgObj.GetComponent<RectTransform> ().localScale = new Vector3 (DistanceScale, DistanceScale, 1.0f);
		}
	}
}
