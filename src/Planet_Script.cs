using UnityEngine;

/// <summary>
/// A planet of the stage. It catches the free-flying ship into orbit and, while the ship orbits
/// it, sends out passengers bound for the other planets, one at a time, while a seat is free.
/// </summary>
public class Planet_Script : MonoBehaviour {

	// Index into GameManager's PlanetImg; each planet of a stage has its own type.
	public int PlanetType;
	// Its sign picks the orbit turn (see GameController).
	public int Direction;

	public GameController_Script Controller;
	public GameManager_Script Manager;

	public GameObject SendPassenger;
	public float SendTime = 0.5f;

	void Start () {
		Controller = GameObject.Find("Main Camera").GetComponent<GameController_Script>();
		Manager = GameObject.Find("Main Camera").GetComponent<GameManager_Script>();
	}

	void Update () {
		if (Controller.FreeMove == false && Controller.CrashPlanet == gameObject) {
			if (SendTime > 0) {
				SendTime -= Time.deltaTime;
			}
			else if (!SendPassenger && Manager.PassengerList.Count < Manager.MaxPassengerSeat) {
				SendTime = 0.5f;
				SendPassenger = Instantiate(Resources.Load("Prefab/Passenger")) as GameObject;
				SendPassenger.transform.position = transform.position;

				// Any other planet of the stage: drawing from all but the last, this planet's own
				// draw stands for the last one.
				int Target = Random.Range(0, Manager.PlanetList.Length - 1);
				if (Manager.PlanetList[Target] == this) {
					Target = Manager.PlanetList.Length - 1;
				}

				PassengerData Data = new PassengerData();
				Data.PassengerType = Manager.PlanetList[Target].PlanetType;
				Data.PassengerTier = Random.Range(1, 3);
				Data.StartPlanet = transform;
				SendPassenger.GetComponent<Passenger_Script>().Data = Data;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D Col) {
		CatchShip(Col);
	}

	void OnTriggerStay2D(Collider2D Col) {
		CatchShip(Col);
	}

	/// <summary>
	/// ClashTime keeps the planet just left from catching the ship again at once.
	/// </summary>
	public void CatchShip(Collider2D Col) {
		if (Col.gameObject.tag == "User_Ship" && Controller.FreeMove == true && Controller.ClashTime <= 0) {
			Controller.CrashPlanet = gameObject;
			Controller.FreeMove = false;
			SendTime = 0.5f;
		}
	}
}
