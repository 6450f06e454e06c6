/*
 * Shows a scrolling combo banner. Start loads textures for six combo levels. Each frame the mesh
 * is hidden at combo level 0, or textured for the current level while its texture offset scrolls
 * sideways.
 */
using UnityEngine;

public class Buff_Effect : MonoBehaviour {

	float offset;
	float ScrollSpeed = 0.5f;

	public GameManager_Script Manager;

	public GameObject CameraObj;
	public GameObject BuffUiObj;

	public Texture[] BuffTexture = new Texture[6];
	public Material BuffMaterial;

	// Use this for initialization
	void Start () {
		Manager = GameObject.Find("Main Camera").GetComponent<GameManager_Script>();
		BuffTexture[0] = Resources.Load<Texture>("Texture/Object/Buff_Effect/Good");
		BuffTexture[1] = Resources.Load<Texture>("Texture/Object/Buff_Effect/Very_Good");
		BuffTexture[2] = Resources.Load<Texture>("Texture/Object/Buff_Effect/Great");
		BuffTexture[3] = Resources.Load<Texture>("Texture/Object/Buff_Effect/Excellent");
		BuffTexture[4] = Resources.Load<Texture>("Texture/Object/Buff_Effect/Marvelous");
		BuffTexture[5] = Resources.Load<Texture>("Texture/Object/Buff_Effect/Impossible");
	}
	
	// Update is called once per frame
	void Update () {
		offset += Time.deltaTime * ScrollSpeed;

		// ReturnComboList is read as a level from 1 to 6. For example, level 3 selects
		// BuffTexture[2], the Great texture, and a value above 6 would index past the array.
		if (Manager.ReturnComboList () == 0) {
			this.gameObject.GetComponent<MeshRenderer>().enabled = false;
		} else {
			this.gameObject.GetComponent<MeshRenderer>().enabled = true;
			this.BuffMaterial.mainTexture = BuffTexture[Manager.ReturnComboList () - 1];
			this.gameObject.GetComponent<MeshRenderer>().material = BuffMaterial;
			// offset grows by 0.5 per second even while the banner is hidden, so scrolling resumes
			// from the accumulated value.
			BuffMaterial.mainTextureOffset = new Vector2(offset, 0);
		}

	}
}
