/*
 * While a "User_Ship" collider stays inside this trigger, the manager's time count drains and its
 * combo resets each frame; entering plays a sound and leaving clears only the controller flag.
 */
using UnityEngine;

public class OutSideCover_Script : MonoBehaviour {

	public GameManager_Script Manager;
	public GameController_Script Controller;

	// Use this for initialization
	void Start () {
	
		Manager = GameObject.Find("Main Camera").GetComponent <GameManager_Script>();
		Controller = GameObject.Find("Main Camera").GetComponent<GameController_Script>();

	}

	void OnTriggerEnter2D(Collider2D Col)
	{

		if(Col.tag == "User_Ship"){

			GameObject.Find("EffectAudioManager").GetComponent<EffectAudioManager_Script>().PlaySoundOneShot (GameObject.Find("EffectAudioManager").GetComponent<EffectAudioManager_Script>().EffectSoundList[13]);

		}


	}

	void OnTriggerStay2D(Collider2D Col)
	{

		if(Col.tag == "User_Ship"){


			// Frame-time scaling drains 50 units per second at any frame rate.
			Manager.TimeCount -= Time.deltaTime * 50;


			Controller.FixCoverCrash = true;
			Manager.CrashCoverCheck = true;
			Manager.ComboCheck = 0;

		}
		
		
	}
	
	void OnTriggerExit2D(Collider2D Col)
	{
		
		if(Col.gameObject.tag == "User_Ship"){
			
			// Manager.CrashCoverCheck stays set after exit.
			Controller.FixCoverCrash = false;

		}
		
	}
}
