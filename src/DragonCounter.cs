/*
 * Ends the mission once killedanimals reaches totalanimals: each such frame stops the
 * GUI_Controller countdown, and two seconds later waitcomplete flags success.
 */
using UnityEngine;
using System.Collections;

public class DragonCounter : MonoBehaviour {
	public static int totalanimals;
	public static int killedanimals=0;
		void Start () {
		killedanimals=0;
		}
		
		// Update is called once per frame
		void Update () {
		if(killedanimals>=totalanimals)
		{
			GUI_Controller.timerstop=true;
			StartCoroutine(waitcomplete());
		}
		}
		IEnumerator waitcomplete()
	{
		yield return new WaitForSeconds(2.0f);
		GUI_Controller.missionsuccess=true;
		GUI_Controller.missionfailed=false;
	}
}
