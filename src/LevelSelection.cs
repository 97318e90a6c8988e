/*
 * Draws the level-selection screen with immediate-mode GUI on a fixed 1280 by 800 canvas that is
 * scaled to the real screen. Start reads how many levels are completed and begins waiting to show
 * an ad once the ads service is ready. OnGUI draws eight level buttons and unlocks button N only
 * when that count is at least N. Picking a level writes its selection flags to PlayerPrefs, sets
 * the target count, limit and hint on static fields of other classes, shows the device activity
 * indicator and loads the GamePlay scene. After that, only a loading image is drawn.
 */
using UnityEngine;
using System.Collections;


public class LevelSelection : MonoBehaviour {

	/// <summary>
	/// Per-axis factor from canvas units to pixels, recomputed on every OnGUI call so it follows
	/// the current screen size.
	/// </summary>
	Vector3 scale;
	
	//Store the width and height of the android phone for proportional scaling
	float originalWidth = 1280;
	/// <summary>
	/// Every Rect in OnGUI is written in these canvas units. On a 1920 by 1200 screen the scale is
	/// 1.5 on both axes, so a 130 by 95 button is drawn at 195 by 142.5 pixels.
	/// </summary>
	float originalHeight = 800;
	public AudioClip btnaudio;
	public Texture bg;
	public GUIStyle backbtn;
	public GUIStyle levelstyle1;
	public GUIStyle levelstyle2;
	public GUIStyle levelstyle3;
	public GUIStyle levelstyle4;
	public GUIStyle levelstyle5;
	public GUIStyle levelstyle6;
	public GUIStyle levelstyle7;
	public GUIStyle levelstyle8;
	public GUIStyle lockedstyle;
	/// <summary>
	/// Read once in Start from helicopterLevelCompleted. A missing key gives 0, which leaves only
	/// level 1 open.
	/// </summary>
	int completedlevels;
	public Texture loading;
	/// <summary>
	/// Set once a level or Back is clicked. From then on OnGUI stops drawing buttons and covers the
	/// screen with the loading texture, so no further click is taken while the scene loads.
	/// </summary>
	bool loadingtext;
	// Use this for initialization
	void Start () {
		completedlevels = PlayerPrefs.GetInt ("helicopterLevelCompleted");
		loadingtext = false;
		// The second argument, false, turns test mode off. The coroutine started next waits until
		// this service reports an ad is ready.
		UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_GAME_ID", false);
		StartCoroutine(ShowAdWhenReady());
	}
	
	/// <summary>
	/// Polls once per frame through yield return null until an ad is ready, then shows it once. It
	/// is started from Start and again when level 3 or level 8 is picked.
	/// </summary>
	IEnumerator ShowAdWhenReady() {
		while (!UnityEngine.Advertisements.Advertisement.IsReady())
			yield return null;
		UnityEngine.Advertisements.Advertisement.Show();
	}

	/// <summary>
	/// Unity can call OnGUI several times per frame, once per GUI event, so all drawing and button
	/// handling here is repeated on each call.
	/// </summary>
	void OnGUI()
	{
		// Screen.width is an int but originalWidth is a float, so the division keeps its fraction.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		
		// Saved so it can be restored at the end; otherwise the scale would carry into GUI drawn
		// later in the same event.
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		if(!loadingtext)
		{
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),bg);

			// Level 1 is never locked. The grid has two rows of four 130-wide buttons placed 150
			// units apart. The columns are at x 350, 500, 650 and 800, the first row is at y 280
			// and the second row is at y 435 (400 + 35).
			if (GUI.Button(new Rect(originalWidth/2-290,originalHeight/2-120f,130,95),string.Empty,levelstyle1))
			{
				// Exactly one helicopterlevel flag is set to 1 and the rest to 0, because
				// LevelController in the GamePlay scene acts on the first flag it finds equal to
				// 1.
				PlayerPrefs.SetInt("helicopterlevel1",1);
				PlayerPrefs.SetInt("helicopterlevel2",0);
				PlayerPrefs.SetInt("helicopterlevel3",0);
				PlayerPrefs.SetInt("helicopterlevel4",0);
				PlayerPrefs.SetInt("helicopterlevel5",0);
				PlayerPrefs.SetInt("helicopterlevel6",0);
				PlayerPrefs.SetInt("helicopterlevel7",0);
				PlayerPrefs.SetInt("helicopterlevel8",0);
				PlayerPrefs.SetInt("SelectMission",1);
				loadingtext = true;
				// These static fields are assigned before the scene load so the GamePlay scene can
				// read them. Level 1 asks for 1 target with a limit of 15.
				DragonCounter.totalanimals = 1;
				GUI_Controller.time_Limit = 15;
				GUI_Controller.hint = "Destroy One helicopter by launcher.";
				// Shows the device's large spinner while the next scene loads.
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				Application.LoadLevel("GamePlay");
			}

			//second level key
			if(completedlevels >= 2)
			{
				if (GUI.Button(new Rect(originalWidth/2-140,originalHeight/2-120f,130,95),string.Empty,levelstyle2))
				{
					PlayerPrefs.SetInt("SelectMission",2);
					PlayerPrefs.SetInt("helicopterlevel1",0);
					PlayerPrefs.SetInt("helicopterlevel2",1);
					PlayerPrefs.SetInt("helicopterlevel3",0);
					PlayerPrefs.SetInt("helicopterlevel4",0);
					PlayerPrefs.SetInt("helicopterlevel5",0);
					PlayerPrefs.SetInt("helicopterlevel6",0);
					PlayerPrefs.SetInt("helicopterlevel7",0);
					PlayerPrefs.SetInt("helicopterlevel8",0);
					loadingtext = true;
					DragonCounter.totalanimals = 2;
					GUI_Controller.time_Limit = 20;
					GUI_Controller.hint = "Destroy Two helicopter by launcher.";
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
					Application.LoadLevel("GamePlay");
				}
			}
			else
			{
				// A locked level still draws a button in lockedstyle at the same spot, but its
				// return value is ignored, so a click does nothing.
				GUI.Button(new Rect(originalWidth/2-140,originalHeight/2-120f,130,95),string.Empty,lockedstyle);
			}
			
			//third level key
			if(completedlevels >= 3)
			{
				if (GUI.Button(new Rect(originalWidth/2+10,originalHeight/2-120f,130,95),string.Empty,levelstyle3))
				{
					// Level 3 also starts another wait-and-show ad coroutine before loading.
					StartCoroutine(ShowAdWhenReady());
					PlayerPrefs.SetInt("SelectMission",3);
					PlayerPrefs.SetInt("helicopterlevel1",0);
					PlayerPrefs.SetInt("helicopterlevel2",0);
					PlayerPrefs.SetInt("helicopterlevel3",1);
					PlayerPrefs.SetInt("helicopterlevel4",0);
					PlayerPrefs.SetInt("helicopterlevel5",0);
					PlayerPrefs.SetInt("helicopterlevel6",0);
					PlayerPrefs.SetInt("helicopterlevel7",0);
					PlayerPrefs.SetInt("helicopterlevel8",0);
					loadingtext = true;
					// Level 3 needs 4 targets with a limit of 35.
					DragonCounter.totalanimals = 4;
					GUI_Controller.time_Limit = 35;
					GUI_Controller.hint = "Destroy Four helicopter by launcher.";
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
					Application.LoadLevel("GamePlay");
				}
			}
			else
			{
				GUI.Button(new Rect(originalWidth/2+10,originalHeight/2-120f,130,95),string.Empty,lockedstyle);
			}
			
			//4th key
			if(completedlevels >= 4)
			{
				if (GUI.Button(new Rect(originalWidth/2+160,originalHeight/2-120f,130,95),string.Empty,levelstyle4))
				{
					PlayerPrefs.SetInt("SelectMission",4);
					PlayerPrefs.SetInt("helicopterlevel1",0);
					PlayerPrefs.SetInt("helicopterlevel2",0);
					PlayerPrefs.SetInt("helicopterlevel3",0);
					PlayerPrefs.SetInt("helicopterlevel4",1);
					PlayerPrefs.SetInt("helicopterlevel5",0);
					PlayerPrefs.SetInt("helicopterlevel6",0);
					PlayerPrefs.SetInt("helicopterlevel7",0);
					PlayerPrefs.SetInt("helicopterlevel8",0);
					loadingtext = true;
					DragonCounter.totalanimals = 6;
					GUI_Controller.time_Limit = 50;
					GUI_Controller.hint = "Destroy Six helicopter by launcher.";
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
					Application.LoadLevel("GamePlay");
				}
			}
			else
			{
				GUI.Button(new Rect(originalWidth/2+160,originalHeight/2-120f,130,95),string.Empty,lockedstyle);
			}
			
			
			//5th key
			if(completedlevels >= 5)
			{
				if (GUI.Button(new Rect(originalWidth/2-290,originalHeight/2+35,130,95),string.Empty,levelstyle5))
				{
					PlayerPrefs.SetInt("SelectMission",5);
					PlayerPrefs.SetInt("helicopterlevel1",0);
					PlayerPrefs.SetInt("helicopterlevel2",0);
					PlayerPrefs.SetInt("helicopterlevel3",0);
					PlayerPrefs.SetInt("helicopterlevel4",0);
					PlayerPrefs.SetInt("helicopterlevel5",1);
					PlayerPrefs.SetInt("helicopterlevel6",0);
					PlayerPrefs.SetInt("helicopterlevel7",0);
					PlayerPrefs.SetInt("helicopterlevel8",0);
					loadingtext = true;
					// Level 5 needs the same 4 targets as level 3 but has a limit of 40.
					DragonCounter.totalanimals = 4;
					GUI_Controller.time_Limit = 40;
					GUI_Controller.hint = "Destroy Four helicopter by launcher.";
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
					Application.LoadLevel("GamePlay");
				}
			}
			else
			{
				GUI.Button(new Rect(originalWidth/2-290,originalHeight/2+35,130,95),string.Empty,lockedstyle);
			}
			
			//6th key
			if(completedlevels >= 6)
			{
				if (GUI.Button(new Rect(originalWidth/2-140,originalHeight/2+35,130,95),string.Empty,levelstyle6))
				{
					PlayerPrefs.SetInt("SelectMission",6);
					PlayerPrefs.SetInt("helicopterlevel1",0);
					PlayerPrefs.SetInt("helicopterlevel2",0);
					PlayerPrefs.SetInt("helicopterlevel3",0);
					PlayerPrefs.SetInt("helicopterlevel4",0);
					PlayerPrefs.SetInt("helicopterlevel5",0);
					PlayerPrefs.SetInt("helicopterlevel6",1);
					PlayerPrefs.SetInt("helicopterlevel7",0);
					PlayerPrefs.SetInt("helicopterlevel8",0);
					loadingtext = true;
					DragonCounter.totalanimals = 6;
					GUI_Controller.time_Limit = 50;
					GUI_Controller.hint = "Destroy Six helicopter by launcher.";
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
					Application.LoadLevel("GamePlay");
				}
			}
			else
			{
				GUI.Button(new Rect(originalWidth/2-140,originalHeight/2+35,130,95),string.Empty,lockedstyle);
			}
			
			//7th key
			if(completedlevels >= 7)
			{
				if (GUI.Button(new Rect(originalWidth/2+10,originalHeight/2+35,130,95),string.Empty,levelstyle7))
				{
					PlayerPrefs.SetInt("SelectMission",7);
					PlayerPrefs.SetInt("helicopterlevel1",0);
					PlayerPrefs.SetInt("helicopterlevel2",0);
					PlayerPrefs.SetInt("helicopterlevel3",0);
					PlayerPrefs.SetInt("helicopterlevel4",0);
					PlayerPrefs.SetInt("helicopterlevel5",0);
					PlayerPrefs.SetInt("helicopterlevel6",0);
					PlayerPrefs.SetInt("helicopterlevel7",1);
					PlayerPrefs.SetInt("helicopterlevel8",0);
					loadingtext = true;
					// Levels 7 and 8 both need 8 targets with a limit of 50.
					DragonCounter.totalanimals = 8;
					GUI_Controller.time_Limit = 50;
					GUI_Controller.hint = "Destroy Eight helicopter by launcher.";
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
					Application.LoadLevel("GamePlay");
				}
			}
			else
			{
				GUI.Button(new Rect(originalWidth/2+10,originalHeight/2+35,130,95),string.Empty,lockedstyle);
			}
			
			//8th key
			if(completedlevels >= 8)
			{
				if (GUI.Button(new Rect(originalWidth/2+160,originalHeight/2+35,130,95),string.Empty,levelstyle8))
				{
					PlayerPrefs.SetInt("SelectMission",8);
					StartCoroutine(ShowAdWhenReady());
					PlayerPrefs.SetInt("helicopterlevel1",0);
					PlayerPrefs.SetInt("helicopterlevel2",0);
					PlayerPrefs.SetInt("helicopterlevel3",0);
					PlayerPrefs.SetInt("helicopterlevel4",0);
					PlayerPrefs.SetInt("helicopterlevel5",0);
					PlayerPrefs.SetInt("helicopterlevel6",0);
					PlayerPrefs.SetInt("helicopterlevel7",0);
					PlayerPrefs.SetInt("helicopterlevel8",1);
					loadingtext = true;
					DragonCounter.totalanimals = 8;
					GUI_Controller.time_Limit = 50;
					GUI_Controller.hint = "Destroy Eight helicopter by launcher.";
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
					Application.LoadLevel("GamePlay");
				}
			}
			else
			{
				GUI.Button(new Rect(originalWidth/2+160,originalHeight/2+35,130,95),string.Empty,lockedstyle);
			}
			

			// Back sits at the bottom-left at y 720 (800 − 80) and loads the Menu scene without
			// changing any saved level flag.
			if (GUI.Button(new Rect(20,originalHeight-80,190,55),string.Empty,backbtn))
			{
				loadingtext = true;
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				Application.LoadLevel("Menu");
			}
		} // loadingtext false if ends
		// This is checked separately from the block above, so on the same pass in which a button
		// is clicked, the loading image is already drawn over the buttons.
		if(loadingtext == true)
		{		
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),loading);
		}
		
		GUI.matrix = svMat; // restore matrix
	}
	
}
