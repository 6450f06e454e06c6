using UnityEngine;

/// <summary>
/// Plays a coin burst capped at ParticleVal particles, then removes itself after about 0.5 s.
/// </summary>
public class CoinParticle_Script : MonoBehaviour {

	public ParticleSystem System;
	public int ParticleVal = 40;
	float Count = 0.5f;
	// Use this for initialization
	void Start () {
		System.maxParticles = ParticleVal;
		System.Play();
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Count >= 0) {
			Count -= Time.deltaTime;
		}
		else {
			Destroy(gameObject);
		}
	}
}
