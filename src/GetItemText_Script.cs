/*
 * Floating pickup label: GetSetting fills in its icon and amount, then it rises for one second and
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetItemText_Script : MonoBehaviour {

	public Image ItemImg;
	public Text ItemText;

	public float DestroyTime = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		DestroyTime -= Time.deltaTime;
		// Height is (1 - DestroyTime) * 80, so halfway through, with 0.5 seconds left, it sits 40
		// units up.
		gameObject.transform.localPosition = new Vector2(0, (1-DestroyTime) * 80);

		if (DestroyTime <= 0) {
			Destroy(gameObject);
		}
	}

	public void GetSetting(int ItemType, int ItemVal) {
		switch (ItemType) {
		case 1:
			ItemImg.sprite = Resources.Load<Sprite>("Texture/Object/Item/Item_Oil");
			break;
		case 2:
			ItemImg.sprite = Resources.Load<Sprite>("Texture/Object/Item/Item_Coin");
			break;
		}
		ItemText.text = "+ " + ItemVal;
	}
}
