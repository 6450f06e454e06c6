using UnityEngine;

/// <summary>
/// A passenger leaving the ship for the planet it landed on; on arrival it pays its fare.
/// </summary>
public class PassengerDrop_Script : MonoBehaviour {

	public GameManager_Script Manager;
	public PassengerData Data;
	public GameObject CrashPlanet;
	public float MoveSpeed = 5f;

	void Update () {
		transform.position += (CrashPlanet.transform.position - transform.position).normalized * MoveSpeed * Time.deltaTime;

		// Arrived once the planet's centre is within one more step.
		if (Vector2.Distance(transform.position, CrashPlanet.transform.position) <= MoveSpeed * Time.deltaTime) {
			Manager.ScoreAndGem(Data.StartPlanet, CrashPlanet, Data.PassengerTier);
			// Shows the combo texts for a while.
			Manager.ComboTextTime = 2f;
			Destroy(gameObject);
		}
	}
}
