/*
 * Plays the helicopter clip when the FX preference is 0, stopping it whenever GUI_Controller
 * reports failure, pause or success, and restarting it once play resumes.
 */
using UnityEngine;


public class playHelicopterVoice : MonoBehaviour {
	
	public AudioClip heliCopterSound;
	
	bool callOnce=false;
	// Use this for initialization
	
	void Start () {
		if(PlayerPrefs.GetInt ("FX")==0)
	{
		audio.clip=heliCopterSound;
		audio.Play();
		}
	}
	
void Update() {

	if(PlayerPrefs.GetInt ("FX")==0)
	{

	if(GUI_Controller.missionfailed || GUI_Controller.pause || GUI_Controller.missionsuccess)
	{
		audio.Stop();
		// Cleared so that the clip restarts once the stop condition ends.
		callOnce=false;
		Debug.Log("Sound Stop");
	}
	else
	{
		if(callOnce==false)
		{
			callOnce=true;
			audio.Play();
	Debug.Log("Sound Play");
		}
	}
}

}

}
