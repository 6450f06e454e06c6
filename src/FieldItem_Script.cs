/*
 * Runs a field item on a cycle: the child item stays hidden for a random wait, then appears for 15
 * seconds as oil, coin or speed, then hides again. While shown, it fades over its lifetime. If the
 * user ship touches it, the effect is applied through the manager or controller on the Main
 * Camera, and the hidden wait restarts. ItemType 0 means nothing is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class FieldItem_Script : MonoBehaviour {
	public GameObject ItemObj;
	public int ItemType;
	public float DelayTime;

	public Text DelayTimeText;

	void Start () {
		ItemObj = gameObject.transform.Find("Item_Obj").gameObject;
		ItemObj.SetActive(false);
		ItemType = 0;
		// Integer Random.Range excludes the upper bound, so the wait is a whole number from 10 to
		// 20 seconds.
		DelayTime = Random.Range(10, 21);
	}

	void Update () {
		if (DelayTime > 0) {
			DelayTime -= Time.deltaTime;
		}
		else if (ItemType == 0 && DelayTime <= 0) {
			DelayTime = 15;
			ItemObj.SetActive(true);
			ItemType = Random.Range(1, 4);
			switch (ItemType) {
				case 1:
				ItemObj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Texture/Object/Item/Item_Oil");
				break;

				case 2:
				ItemObj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Texture/Object/Item/Item_Coin");
				break;

				case 3:
				ItemObj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Texture/Object/Item/Item_Speed");
				break;
			}
		}
		else if (ItemType != 0 && DelayTime <= 0) {
			DelayTime = Random.Range(10, 21);
			ItemType = 0;
			ItemObj.SetActive(false);
		}

		if (ItemType != 0 && DelayTime > 0) {
			// Alpha is the remaining time over 15, so with 7.5 seconds left the sprite is half
			// transparent.
			ItemObj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1 * (DelayTime / 15));
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "User_Ship" && ItemType != 0) {
			TriggerSet();
		}
	}

	/// <summary>
	/// Stay also triggers, so a ship already inside the area when the item appears still picks it
	/// up.
	/// </summary>
	void OnTriggerStay2D(Collider2D col) {
		if (col.gameObject.tag == "User_Ship" && ItemType != 0) {
			TriggerSet();
		}
	}

	/// <summary>
	/// Oil adds 10 to TimeCount, coin adds 100 Gem and refreshes the UI, and speed sets a 5-second
	/// timer on the controller. Every case then hides the item, restarts the random wait and plays
	/// sound 6.
	/// </summary>
	public void TriggerSet() {
		if(ItemType == 1) {
			GameObject.Find("Main Camera").GetComponent<GameManager_Script>().TimeCount += 10;
			GameObject.Find ("Main Camera").GetComponent<GameManager_Script> ().GetItemText (1, 10);
		}
		else if(ItemType == 2) {
			GameObject.Find("Main Camera").GetComponent<GameManager_Script>().Gem += 100;
			GameObject.Find("Main Camera").GetComponent<GameManager_Script>().UiUpdate();
			GameObject.Find ("Main Camera").GetComponent<GameManager_Script> ().GetItemText (2, 100);
		}
		else if(ItemType == 3) {
			GameObject.Find("Main Camera").GetComponent<GameController_Script>().FieldSpeedItemTime = 5.0f;
		}
		
		DelayTime = Random.Range(10, 21);
		ItemType = 0;
		ItemObj.SetActive(false);
		GameObject.Find("EffectAudioManager").GetComponent<EffectAudioManager_Script>().PlaySoundOneShot(GameObject.Find ("EffectAudioManager").GetComponent<EffectAudioManager_Script>().EffectSoundList[6]);
	}
}
