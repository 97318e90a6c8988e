/*
 * Plays the assigned clip on this object's AudioSource, stopping it every frame while the FX
 * preference is 1 and starting it again once the value changes.
 */
using UnityEngine;

public class MenuplayHelicopterVoice : MonoBehaviour {

	public AudioClip heliCopterSound;

	bool callOnce;

	// Use this for initialization
	void Start ()
	{
		this.audio.clip = heliCopterSound;
		if(PlayerPrefs.GetInt("FX") == 0)
		{
			this.audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(PlayerPrefs.GetInt("FX") == 1)
		{
			this.audio.Stop();
			callOnce = false;
			Debug.Log("Sound Stop");
		}
		else if(!callOnce)
		{
			callOnce = true;
			this.audio.Play();
			Debug.Log("Sound Play");
		}
	}
}
