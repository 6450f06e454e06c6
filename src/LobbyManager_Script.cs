/*
 * Drives the lobby scene. Start reads ship definitions, tier values and the player's saved ships
 * and values through XmlParsing_Script, then shows either the start menu or the story depending on
 * saved state. Buttons open the cargo collection, shop, settings and tutorial, let the player
 * inspect and select owned ships, and save through the parser. ShipData is indexed by a 1-based
 * ship number, while UserShipData and the cargo image lists are 0-based, so ship n maps to
 * UserShipData[n - 1].
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class LobbyManager_Script : MonoBehaviour {

	public BgmAudioManager_Script BgmAudioManager;
	public EffectAudioManager_Script EffectAudioManager;

	public List<ShipTierData> ShipData;
	public List<ShipTierVal> ShipTierVal;
	private XmlParsing_Script Parser = new XmlParsing_Script();
	public List<UserShipData> UserShipData;
	public UserValData UserValData;

	public GameObject StartMenu;
	public GameObject PadeOutPanel;

	public GameObject CargoUi;
	public GameObject ShopUi;
	public GameObject TutorialUi;

	public Sprite[] PassengerImg;
	public Sprite[] ShipImg;

	public List<Image> CargoShipImg;
	public List<Image> CargoShipNewImg;
	public Text CargoCommonText;
	public Text CargoUnCommonText;
	public Text CargoRareText;
	public Text CargoEpicText;
	public Text CompleteShipCount;
	public int CommonShipCount;
	public int UnCommonShipCount;
	public int RareShipCount;
	public int EpicShipCount;
	public int HaveCommonShipCount;
	public int HaveUnCommonShipCount;
	public int HaveRareShipCount;
	public int HaveEpicShipCount;

	public float BottomUiTime = 4.5f;
	public SpriteRenderer BottomShipRenderer;
	public SpriteRenderer BottomPassengerRenderer;

	public ParticleSystem LobbyParticleSystem;
	public Animator LobbyAnimator;
	public Image UseShipImg;
	public GameObject LobbyNewShipImg;

	public GameObject CargoContent;
	public GameObject CargoUpBtn;
	public GameObject CargoDownBtn;
	public GameObject Story;

	private void Start() {
		// Time.timeScale is global and persists across scene loads, so it is set back to normal
		// speed here.
		Time.timeScale = 1;

		BgmAudioManager = GameObject.Find("BgmAudioManager").GetComponent<BgmAudioManager_Script>();
		EffectAudioManager = GameObject.Find("EffectAudioManager").GetComponent<EffectAudioManager_Script>();
		PassengerImg = Resources.LoadAll<Sprite>("Texture/Character/Passenger_Img/Passenger_Img");

		ShipImg = Resources.LoadAll<Sprite>("Texture/Object/ShipObject/Ship_Img");

		BgmAudioManager.PlayBgm(BgmAudioManager.BgmList[0]);
		ShipData = Parser.ReadShipData();
		ShipTierVal = Parser.ReadShipVal();
		UserShipData = Parser.Read_UserShipData();

		// ValSet must run first: it loads UserValData, which the FirstTime check reads, and sets
		// UseShipNum, which picks the lobby ship image.
		ValSet();
		LobbyNewShipImgSetting();

		// TouchStart sets RestartCheck to true, and while it stays true the start menu is
		// destroyed instead of shown.
		if (BgmAudioManager.RestartCheck == true) {
			Destroy(StartMenu);
		}
		else
		{
			StartMenu.SetActive(true);
		}

		if (UserValData.FirstTime == 1) {
			Story.SetActive(false);
			TutorialH.SetActive(false);
		}
		else {
			Story.SetActive(true);
			TutorialH.SetActive(true);
		}

		GameObject.Find ("BgmAudioManager").GetComponent<AdMob_Script> ().ShowAd ();
	}

	public int UseShipNum = 1;
	public Text ScoreText;
	public Text CoinText;

	private void Update() {
		// Every 4.5 seconds the bottom display picks a random ship from indices 0 to 6 and a
		// passenger from 0 to 9, so those arrays need at least 7 and 10 sprites.
		if (BottomUiTime <= 0) {
			BottomUiTime = 4.5f;
			BottomShipRenderer.sprite = ShipImg[Random.Range(0, 7)];
			BottomPassengerRenderer.sprite = PassengerImg[Random.Range(0, 10)];
		}
		else
			BottomUiTime -= Time.deltaTime;

		if (CargoUi.active == true) {
			// Scroll bounds: below y 100 the up button hides, above 1100 the down button hides,
			// and between the two both buttons show again.
			if (CargoContent.transform.localPosition.y < 100) {
				CargoUpBtn.SetActive (false);
			} else if (CargoContent.transform.localPosition.y > 1100) {
				CargoDownBtn.SetActive (false);
			} else {
				CargoUpBtn.SetActive (true);
				CargoDownBtn.SetActive (true);
			}
		}
		
		// GetKey is true on every frame the key is held, but SettingBtn creates a popup only when
		// none exists, so holding Escape opens just one.
		if (Input.GetKey(KeyCode.Escape)) {
			SettingBtn ();
		}
	}

	public void ValSet() {
		UserValData = Parser.Read_UserValData();
		// Replaces the in-memory UserValData with the saved copy, so any unsaved change is
		// dropped. AdsResult saves before calling this.
		UseShipNum = UserValData.LastUseShip;

		ScoreText.text = Convert.ToString (UserValData.Score);
		CoinText.text = Convert.ToString (UserValData.Coin);
	}

	public void TouchStart() {
		PadeOutPanel.SetActive(true);
		StartCoroutine(StartMenuPadeOut());
		// The menu is destroyed after 0.3 seconds. StartMenuPadeOut darkens the panel until then,
		// and fades it back afterwards.
		Destroy(StartMenu, 0.3f);
		BgmAudioManager.RestartCheck = true;
		
		EffectAudioManager.PlaySoundOneShot(EffectAudioManager.EffectSoundList[0]);
	}

	public void InGameGoBtn() {
		BgmAudioManager.ShipImgNum = UseShipNum;
		// Tier fields are 1-based ranks, so a ShipSpeed of 1 reads ShipTierVal[0].SpeedVal.
		BgmAudioManager.ShipSpeed = ShipTierVal[ShipData[UseShipNum].ShipSpeed - 1].SpeedVal;
		BgmAudioManager.ShipSteering = ShipTierVal[ShipData[UseShipNum].ShipSteering - 1].SteeringVal;
		BgmAudioManager.ShipOrbitSteering = ShipTierVal[ShipData[UseShipNum].ShipOrbitSteering - 1].OrbitSteeringVal;
		BgmAudioManager.ShipSeat = ShipTierVal[ShipData[UseShipNum].ShipSeatCount - 1].SeatVal;
		BgmAudioManager.UserValData = UserValData;
		
		PadeOutPanel.SetActive(true);
		EffectAudioManager.PlaySoundOneShot(EffectAudioManager.EffectSoundList[2]);
		StartCoroutine(StartPadeOut());
	}

	public void CargoUiBtn() {
		EffectAudioManager.PlaySoundOneShot(EffectAudioManager.EffectSoundList[1]);
		if (CargoUi.active == true) {
			CargoUi.SetActive(false);
		}
		else {
			CargoBottomUiSetting();
			CargoUi.SetActive(true);

			// Children of CargoShip_Img alternate between a ship image and a new badge, so even
			// indices go to CargoShipImg and odd ones to CargoShipNewImg.
			Image[] CargoImgArray = GameObject.Find("CargoShip_Img").GetComponentsInChildren<Image>();

			for (int ArrayNum = 0 ; ArrayNum < CargoImgArray.Length ; ArrayNum += 2) {
				CargoShipImg.Add(CargoImgArray[ArrayNum]);
			}

			for (int ArrayNum = 1 ; ArrayNum < CargoImgArray.Length ; ArrayNum += 2) {
				CargoShipNewImg.Add(CargoImgArray[ArrayNum]);
			}

			// Slot i shows ship i + 1: its sprite is ShipImg[i + 1] and its ownership is
			// UserShipData[i]. Owned ships are white and unowned ones black, and a badge shows
			// only on owned ships not yet checked.
			for (int ArrayNum = 0 ; ArrayNum < ShipData.Count - 1 ; ArrayNum++) {
				CargoShipImg[ArrayNum].sprite = ShipImg[ArrayNum + 1];

				if (UserShipData[ArrayNum].Have == 1) {
					CargoShipImg[ArrayNum].color = new Color(1, 1, 1, 1);
					
					if (UserShipData[ArrayNum].Check == 0) {
						CargoShipNewImg[ArrayNum].enabled = true;
					}
					else
						CargoShipNewImg[ArrayNum].enabled = false;
				}
				else {
					CargoShipImg[ArrayNum].color = new Color(0, 0, 0, 1);
					CargoShipNewImg[ArrayNum].enabled = false;
				}	
			}

			CargoCheckImgSetting();
		}
	}

	public void CargoBottomUiSetting() {
		CommonShipCount = 0;
		UnCommonShipCount = 0;
		RareShipCount = 0;
		EpicShipCount = 0;

		HaveCommonShipCount = 0;
		HaveUnCommonShipCount = 0;
		HaveRareShipCount = 0;
		HaveEpicShipCount = 0;

		// ShipData[0] is skipped. Ratings 1 to 4 are counted as common, uncommon, rare and epic,
		// and any other rating is counted nowhere.
		for (int ArrayNum = 1 ; ArrayNum < ShipData.Count ; ArrayNum++) {
			switch (ShipData [ArrayNum].ShipRating) {
			case 1:
			CommonShipCount++;
			break;
			case 2:
			UnCommonShipCount++;
			break;
			case 3:
			RareShipCount++;
			break;
			case 4:
			EpicShipCount++;
			break;
			}
		}

		for (int ArrayNum = 0 ; ArrayNum < UserShipData.Count ; ArrayNum++) {
			if (UserShipData[ArrayNum].Have == 1) {
				switch (ShipData [ArrayNum + 1].ShipRating) {
				case 1:
				HaveCommonShipCount++;
				break;
				case 2:
				HaveUnCommonShipCount++;
				break;
				case 3:
				HaveRareShipCount++;
				break;
				case 4:
				HaveEpicShipCount++;
				break;
				}
			}
		}

		CargoCommonText.text = Convert.ToString(HaveCommonShipCount) + " / " + Convert.ToString(CommonShipCount);
		CargoUnCommonText.text = Convert.ToString(HaveUnCommonShipCount) + " / " + Convert.ToString(UnCommonShipCount);
		CargoRareText.text = Convert.ToString(HaveRareShipCount) + " / " + Convert.ToString(RareShipCount);
		CargoEpicText.text = Convert.ToString(HaveEpicShipCount) + " / " + Convert.ToString(EpicShipCount);
		// Integer percent, truncated: 5 of 12 owned gives 500 / 12 = 41%. The rated total must be
		// nonzero, or the division throws.
		CompleteShipCount.text = Convert.ToString((HaveCommonShipCount + HaveUnCommonShipCount + HaveRareShipCount + HaveEpicShipCount) * 100 / (CommonShipCount + UnCommonShipCount + RareShipCount + EpicShipCount)) + "%";
	}

	public int InspectShipNum;

	public void CargoShipBtn(GameObject BtnObject) {
		// Owned slots were painted with red 1 and unowned slots with 0, so the colour serves as
		// the ownership test and taps on unowned ships do nothing.
		if (BtnObject.GetComponent<Image>().color.r >= 1) {
			EffectAudioManager.PlaySoundOneShot(EffectAudioManager.EffectSoundList[1]);
			// The button name is the 1-based ship number. Inspecting clears the ship's new flag,
			// and CargoBackBtn saves it later.
			if (UserShipData[Convert.ToInt32(BtnObject.name) - 1].Check == 0) {
				UserShipData[Convert.ToInt32(BtnObject.name) - 1].Check = 1;
				BtnObject.transform.Find("New_Img").gameObject.SetActive(false);
			}
			
			SelectShip.transform.position = BtnObject.transform.position;
			SelectShip.GetComponent<SelectShip_Script>().SettingSelectTab(
				ShipData[Convert.ToInt32(BtnObject.name)].ShipSpeed
				,ShipData[Convert.ToInt32(BtnObject.name)].ShipSteering
				,ShipData[Convert.ToInt32(BtnObject.name)].ShipSeatCount
				,ShipData[Convert.ToInt32(BtnObject.name)].ShipRating);

			InspectShipNum = Convert.ToInt32(BtnObject.name);
			if(UseShipNum == InspectShipNum) {
				SelectShip.GetComponent<SelectShip_Script>().SelectBtn.SetActive(false);
			}
			else {
				SelectShip.GetComponent<SelectShip_Script>().SelectBtn.SetActive(true);
			}
		}
		else {
		}
	}

	public GameObject SelectCheck;
	public GameObject SelectShip;

	public void CargoShipSelectBtn() {
		EffectAudioManager.PlaySoundOneShot (EffectAudioManager.EffectSoundList [1]);

		// InspectShipNum holds the ship last inspected in CargoShipBtn.
		UseShipNum = InspectShipNum;
		SelectShip.GetComponent<SelectShip_Script>().SelectBtn.SetActive(false);
		CargoCheckImgSetting();
	}

	public void CargoCheckImgSetting() {
		// UseShipNum is 1-based, so ship 1 marks CargoShipImg[0]. The marker is then lifted 90
		// local units. CargoUiBtn must have filled the list first.
		SelectCheck.transform.position = CargoShipImg[UseShipNum - 1].gameObject.transform.position;
		SelectCheck.transform.localPosition = new Vector3(SelectCheck.transform.localPosition.x, SelectCheck.transform.localPosition.y + 90);
	}

	public void CargoBackBtn() {
		// Refreshes the badge with the flags cleared while inspecting and saves them. It then
		// calls CargoUiBtn, which closes the open panel.
		LobbyNewShipImgSetting();
		Parser.Save_UserShipData(UserShipData);
		CargoUiBtn ();
	}

	public void LobbyNewShipImgSetting () {
		UseShipImg.sprite = ShipImg[UseShipNum];

		// The badge ends up shown only if some owned ship still has Check 0. Each pass hides it,
		// and the first such ship shows it and stops the loop.
		for (int ArrayNum = 0 ; ArrayNum < UserShipData.Count ; ArrayNum++) {
			LobbyNewShipImg.SetActive(false);
			if (UserShipData[ArrayNum].Have == 1) {
				if (UserShipData[ArrayNum].Check == 0) {
					LobbyNewShipImg.SetActive(true);
					break;
				}					
			}
		}
	}

	public void ShopUiBtn() {
		EffectAudioManager.PlaySoundOneShot(EffectAudioManager.EffectSoundList[1]);
		if (ShopUi.active == true) {
			// Closing the shop redraws the coins from UserValData and rechecks the new-ship badge.
			CoinText.text = Convert.ToString (UserValData.Coin);
			LobbyNewShipImgSetting();
			ShopUi.SetActive(false);
		}
		else {
			ShopUi.SetActive(true);
		}
	}

	public void SettingBtn() {
		// Find matches the instance name with its (Clone) suffix, so only one popup is created at
		// a time.
		if(!GameObject.Find ("Setting_Pop-Up(Clone)")) {
			GameObject Setting = Resources.Load ("Prefab/Setting_Pop-Up") as GameObject;
			GameObject SettingIns = (GameObject)Instantiate (Setting);
			SettingIns.transform.parent = GameObject.Find ("Lobby_Scene").transform;
			SettingIns.transform.localPosition = new Vector3 (0, 0, -2000);
			SettingIns.transform.localScale = new Vector3 (1, 1, 1);
			EffectAudioManager.PlaySoundOneShot (EffectAudioManager.EffectSoundList [1]);
		}
	}

	public GameObject TutorialH;
	public void TutorialBtn() {
		if (TutorialUi.active == false) {
			EffectAudioManager.PlaySoundOneShot (EffectAudioManager.EffectSoundList [1]);
			TutorialUi.SetActive (true);
			TutorialH.SetActive (false);
		}
	}

	public void DelPage(GameObject Page) {
		EffectAudioManager.PlaySoundOneShot (EffectAudioManager.EffectSoundList [1]);
		Destroy(Page);
	}

	public void SaveUserValData() {
		Parser.Save_UserValData(UserValData);
	}

	public void AdsResult() {
		// Rewarded ad grants 1500 coins and records the reward time and the ship in use, then saves
		// and reloads the display.
		UserValData.Coin += 1500;
		UserValData.LastRewardTime = System.DateTime.Now;
		UserValData.LastUseShip = UseShipNum;
		SaveUserValData();
		ValSet();
	}

	/// <summary>
	/// Alpha rises by 0.765 every 0.1 seconds while StartMenu exists, then falls by 0.255 every
	/// 0.01 seconds until it drops below zero.
	/// </summary>
	IEnumerator StartMenuPadeOut() {
		while(StartMenu) {
			PadeOutPanel.GetComponent<Image>().color = new Color(0, 0, 0, PadeOutPanel.GetComponent<Image>().color.a + 0.765f);
			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(0.1f);
		while(PadeOutPanel.GetComponent<Image>().color.a >= 0) {
			PadeOutPanel.GetComponent<Image>().color = new Color(0, 0, 0, PadeOutPanel.GetComponent<Image>().color.a - 0.255f);
			yield return new WaitForSeconds(0.01f);
			PadeOutPanel.SetActive(false);
		}
	}

	IEnumerator StartPadeOut() {
		yield return new WaitForSeconds(0.1f);
		// From alpha 0 the steps give 0.765 and then 1.53, which leaves the loop after about 0.3
		// seconds including the first wait, and then InGame_Scene loads.
		while(PadeOutPanel.GetComponent<Image>().color.a <= 1) {
			PadeOutPanel.GetComponent<Image>().color = new Color(0, 0, 0, PadeOutPanel.GetComponent<Image>().color.a + 0.765f);
			yield return new WaitForSeconds(0.1f);
		}
		Application.LoadLevel("InGame_Scene");
		yield return 0;
	}
}
