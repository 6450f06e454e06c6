using UnityEngine;

public class EffectAudioManager_Script : MonoBehaviour
    {
        static private EffectAudioManager_Script Instance;
        public bool RestartCheck;
		//오디오 소스
		[SerializeField]
		public AudioSource Audio;

		//시스템 효과음 저장 배열
		[SerializeField]
		public AudioClip[] EffectSoundList;
    

    // Use this for initialization
    void Start () {
        
        // Same cross-scene singleton rule as the background music manager: duplicates destroy
        // themselves.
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

				EffectSoundList = Resources.LoadAll<AudioClip> ("Audio/SoundEffect");

         
        }
        
 
    }
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// PlayOneShot lets effects overlap without cutting each other off or changing Audio.clip.
	/// </summary>
	public void PlaySoundOneShot(AudioClip Clip){
		Audio.PlayOneShot(Clip);
	}
}
