/*
 * Plays effect sound 13 once at start. It then counts DelayTime down by frame time and replays the
 * sound each time the count reaches zero, so it repeats about every 4 seconds.
 */
using UnityEngine;

public class Warning30s_Script : MonoBehaviour
{
    public EffectAudioManager_Script EffectAudioManager;
    public float DelayTime = 4f;
    // Use this for initialization
    void Start()
    {
        EffectAudioManager = GameObject.Find("EffectAudioManager").GetComponent<EffectAudioManager_Script>();
        EffectAudioManager.PlaySoundOneShot(EffectAudioManager.EffectSoundList[13]);
    }

    // Update is called once per frame
    void Update()
    {
        if (DelayTime <= 0)
        {
            DelayTime = 4f ;
            EffectAudioManager.PlaySoundOneShot(EffectAudioManager.EffectSoundList[13]);
        }
        else
        {
            DelayTime -= Time.deltaTime;
        }
    }
}
