/*
 * Keeps a single music player alive across scenes. The first instance to start claims the static
 * slot, persists and loads every clip under Audio/Bgm, while later copies destroy their own
 * object. PlayBgm swaps the clip and restarts playback.
 */
using UnityEngine;

public class BgmAudioManager_Script : MonoBehaviour
    {
        static private BgmAudioManager_Script Instance;
        public bool RestartCheck;
		//오디오 소스
		[SerializeField]
		public AudioSource Audio;

		//배경음 저장 배열
		[SerializeField]
		public AudioClip[] BgmList;

    public int ShipImgNum;
    public float ShipSpeed;
    public float ShipSteering;
    public float ShipOrbitSteering;

    public int ShipSeat;

    public UserValData UserValData;
    // Use this for initialization
    void Start () {
			
		Screen.SetResolution (1080, 1920, true);
			
        // Copies created when a scene loads again remove themselves, so the first instance stays
        // the only player.
        if (Instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this);

            //오디오 소스 가져오기
            Audio = this.gameObject.GetComponent<AudioSource> ();

				BgmList = Resources.LoadAll<AudioClip> ("Audio/Bgm");

         
        }



 
    }
	
	// Update is called once per frame
	void Update () {

	}

    public void PlayBgm(AudioClip Clip)
    {
		Audio.clip = Clip;
		Audio.Play ();
    }
}
