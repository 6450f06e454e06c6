using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// The cargo's select tab: shows the inspected ship's tiers and rating, with the select button.
/// </summary>
public class SelectShip_Script : MonoBehaviour {

	public GameObject SelectBtn;
	public Text SpeedText;
	public Text SteeringText;
	public Text SeatText;
	public Text RatingText;

	public void SettingSelectTab(int Speed, int Steering, int SeatCount, int Rating) {
		SpeedText.text = Convert.ToString(Speed);
		SteeringText.text = Convert.ToString(Steering);
		SeatText.text = Convert.ToString(SeatCount);
		RatingText.text = Convert.ToString(Rating);
	}
}
