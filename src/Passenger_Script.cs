using UnityEngine;

/// <summary>
/// A passenger on its way from its planet to the orbiting ship. Touching the ship it takes a free
/// seat; it is removed once seated, when no seat is free, or when the ship has left.
/// </summary>
public class Passenger_Script : MonoBehaviour {

	public PassengerData Data;
	public GameManager_Script Manager;
	public GameController_Script Controller;
	public float MoveSpeed = 10f;

	void Start () {
		Manager = GameObject.Find("Main Camera").GetComponent<GameManager_Script>();
		Controller = GameObject.Find("Main Camera").GetComponent<GameController_Script>();
	}

	void Update () {
		if (Controller.FreeMove == true) {
			Destroy(gameObject);
		}
		else {
			transform.position += (Controller.Ship.transform.position - transform.position).normalized * MoveSpeed * Time.deltaTime;
		}
	}

	void OnTriggerEnter2D(Collider2D Col) {
		if (Col.gameObject.tag == "User_Ship") {
			if (Manager.PassengerList.Count < Manager.MaxPassengerSeat) {
				Manager.PassengerList.Add(Data);
				Manager.SlotUpdate();
			}
			Destroy(gameObject);
		}
	}
}
