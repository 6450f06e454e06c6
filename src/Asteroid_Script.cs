/*
 * Turns an asteroid into a polygon-shaped trigger when it starts. When the user ship touches it,
 * it sets crash flags on the controller and manager found on the Main Camera and resets the combo.
 * Leaving clears the controller flag.
 */
using UnityEngine;

public class Asteroid_Script : MonoBehaviour {

	public GameController_Script Controller;
	public GameManager_Script Manager; 
	// Use this for initialization
	void Start () {
		Controller = GameObject.Find("Main Camera").GetComponent<GameController_Script>();
		Manager = GameObject.Find("Main Camera").GetComponent<GameManager_Script>();
		// The circle collider is removed and a polygon trigger is added, so hits follow the sprite
		// outline and report through OnTrigger callbacks.
		Destroy(gameObject.GetComponent<CircleCollider2D>());
		gameObject.AddComponent<PolygonCollider2D>();
		gameObject.GetComponent<PolygonCollider2D>().isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D(Collider2D Col) {
		if (Col.gameObject.tag == "User_Ship") {
			Controller.FixCoverCrash = true;
			Manager.CrashCoverCheck = true;
			Manager.ComboCheck = 0;
		}

		// Sound 4 plays for any collider that enters, not only the ship. The combo sound plays
		// once, because ComboStat is cleared right after it.
		Manager.EffectAudioManager.PlaySoundOneShot (Manager.EffectAudioManager.EffectSoundList [4]);
		if(Manager.ComboStat == true) {
			Manager.EffectAudioManager.PlaySoundOneShot(Manager.EffectAudioManager.EffectSoundList[12]);
			Manager.ComboStat = false;
		}
	}

	void OnTriggerExit2D(Collider2D Col) {
		if (Col.gameObject.tag == "User_Ship") {
			Controller.FixCoverCrash = false;
		}
	}
}
