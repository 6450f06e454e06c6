using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// A seat of the ship: shows its passenger's destination planet and tier, or nothing when empty.
/// </summary>
public class PassengerSlot_Script : MonoBehaviour {

	public PassengerData Data;
	public Image PlanetImg;
	public Text TierText;

	public void DataReset() {
		Data = null;
		PlanetImg.enabled = false;
		TierText.text = string.Empty;
	}

	public void DataSetting() {
		PlanetImg.sprite = GameObject.Find("Main Camera").GetComponent<GameManager_Script>().PlanetImg[Data.PassengerType];
		PlanetImg.enabled = true;
		TierText.text = Convert.ToString(Data.PassengerTier);
	}
}
