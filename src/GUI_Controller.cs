/*
 * Runs the mission HUD and flow through shared static flags. Awake resets them for each scene,
 * Update counts down from time_Limit and raises missionfailed on timeout or zero health, and OnGUI
 * draws the start, in-play, pause, success and failure screens. DragonCounter writes timerstop and
 * missionsuccess, and this class reads them each frame. The start button hides the objectives
 * panel, and half a second later overmethod clears start and gameover so the countdown begins.
 */
using UnityEngine;


public class GUI_Controller : MonoBehaviour {
	Vector3 scale;
	public AudioClip btnaudio;
	public GameObject timeraudio;
	/// <summary>
	/// Set by DragonCounter when all animals are killed; while true, Update stops recomputing
	/// timeCount, so the shown time freezes.
	/// </summary>
	public static bool timerstop ;
	
	/// <summary>
	/// True whenever the countdown must not run: before start, while paused, and after either end
	/// screen appears.
	/// </summary>
	public static bool gameover = true;
	public static string hint ;
	public static bool start = true;
	public static bool pause;
	public static bool resume;
	public static bool missionfailed;
	public static bool missionsuccess;
	public static bool adstatus;
	
	public GUIStyle pausebtn;
	public GUIStyle homestyle;
	public GUIStyle resumestyle;
	public GUIStyle retrystyle;
	public GUIStyle nextstyle;
	public GUIStyle startstyle;
	public GUIStyle textstyle;
	public GUIStyle Timerstyle;
	public GUIStyle countstyle;
	public GUIStyle healthstyle;
	
	
	public Texture gameBG;
	public Texture pausebgtext;
	public Texture failedbgtext;
	public Texture completebgtext;
	public Texture timerbg;
	public Texture counterbg;
	public Texture healthbg;
	public Texture Startbg ;
	
	private int level ;
	
	private int startTime ;
	
	private int timeCount ;
	
	public static int time_Limit;
	
	/// <summary>
	/// Reference layout size; OnGUI scales every Rect from this 1024 by 728 space to the actual
	/// screen.
	/// </summary>
	private float originalWidth = 1024;
	
	private float originalHeight = 728;
	
	private int savedlevel=1;
	
	/// <summary>
	/// Hides the objectives panel as soon as the start button is pressed, during the 0.5 second
	/// delay before overmethod clears start.
	/// </summary>
	private bool hidestart= false;
	
	public Texture2D bgHealth;
	
	public Texture2D health_Bar;
	
	public static float health;
	
	public GameObject buttons;
	
	public Texture heli; 
	public Texture healbg; 
	public Texture timer;
	
	/// <summary>
	/// Static fields keep their values across Application.LoadLevel, so every flag is reset here to
	/// the start-screen state; timeScale goes back to 1 in case the scene was left while paused.
	/// </summary>
	void Awake()
		{buttons.gameObject.SetActive(false);
		hidestart = false;
		timerstop =false;
		start=true;
		gameover=true;
		Time.timeScale=1;
		adstatus=true;
		pause=false;
		resume=true;
		missionfailed=false;
		missionsuccess=false;
			Heyzap.HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		GoogleMobileAdsDemoScript.RequestInterstitial();
		health=100;
	}
	void Start () {
					Heyzap.HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		GoogleMobileAdsDemoScript.RequestInterstitial();
	}

	
	// Update is called once per frame
	void Update () {
		// While the start screen is up, startTime keeps tracking the current time, so the
		// countdown runs from the moment overmethod clears start rather than from scene load.
		if (start) {
			startTime =(int)Time.time;} else {
			
		if (gameover==false && timerstop==false) {
			// Time.time stops advancing while timeScale is 0, so paused time is not counted.
			// Example: startTime 10, Time.time 25 and time_Limit 60 give 60 - 15 = 45 seconds
			// left.
			timeCount = (int)Time.time-startTime;
			timeCount =time_Limit-timeCount;
		}
		// Runs whether or not the countdown was updated this frame, so the last computed value
		// decides.
		if (timeCount <=0) {
			missionfailed=true;
		}
		if(pause==false && gameover==false)
			{
			// The timer sound plays only in the last five seconds (4 down to 0) of running,
			// unpaused play.
			if(timeCount<5 && timeCount>=0)
				{
				timeraudio.gameObject.SetActive(true);
			}
			else
			{timeraudio.gameObject.SetActive(false);
				}
			}
			else
			{timeraudio.gameObject.SetActive(false);
				}
		}
		// Health only counts once play has begun, so the start screen can never fail the mission.
		if (!start && health<=0)
		{
		missionfailed=true;
		}
	}
		/// <summary>
		/// Invoked 0.5 seconds after the start button; clearing both flags lets Update run the
		/// countdown and OnGUI switch to the in-play HUD.
		/// </summary>
		void overmethod()
	{
		start = false;
		gameover = false;
	}
	void OnGUI () {
		// Example: a 2048 by 1456 screen gives a scale of 2 on both axes, so a Rect at x 100 is
		// drawn at x 200.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		Matrix4x4 svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		
		// Objectives panel along the bottom edge with hint as its text; the button enables the
		// gameplay buttons, schedules overmethod and hides the panel at once.
		if (start && !hidestart) {
			GUI.DrawTexture(new Rect (0, originalHeight-150, originalWidth, 150), Startbg);
			GUI.Label(new Rect (25 , originalHeight-110, 800, 60), "OBJECTIVES",textstyle);
			GUI.Label(new Rect (25   , originalHeight-65, 800, 60), hint,textstyle);
			if (GUI.Button(new Rect (originalWidth -290 , originalHeight-110, 190, 55), "", startstyle)) {
				buttons.gameObject.SetActive(true);
				this.Invoke("overmethod",0.5f);
				hidestart = true;
				
			}
		}
		
		if (!start) {
            GUI.DrawTexture(new Rect(0,80, 220, 64),healthbg);
			GUI.Label(new Rect(80 , 100, 60, 60), health.ToString()+" / 100",healthstyle);
			GUI.DrawTexture(new Rect(10 ,85, 60, 60),healbg);
			GUI.DrawTexture(new Rect(originalWidth -200,150, 220, 64),counterbg);
			GUI.Label(new Rect (originalWidth-100  , 170, 50, 60),DragonCounter.killedanimals.ToString(),countstyle);
			GUI.Label(new Rect (originalWidth-70   , 170, 20, 60),"/",countstyle);
			GUI.Label(new Rect (originalWidth-50   , 170, 50, 60),DragonCounter.totalanimals.ToString(),countstyle);
			GUI.DrawTexture(new Rect(originalWidth -200 ,150, 75, 55),heli);
			GUI.DrawTexture(new Rect (0,150, 220, 64),timerbg);
			GUI.Label(new Rect (100   , 170, 60, 60), timeCount.ToString(),Timerstyle);
			GUI.DrawTexture(new Rect(15,155, 30, 55),timer);
			// The pause button is offered only while play is running and neither end screen is up.
			if (resume && !missionfailed && !missionsuccess){ 
			if(GUI.Button(new Rect (originalWidth - 90, 60, 90, 80), "", pausebtn)) {
				audio.PlayOneShot (btnaudio);
				// gameover stops the countdown, and timeScale 0 halts Time.time, physics and
				// WaitForSeconds, so the game stays frozen until resume.
				gameover = true;
				Time.timeScale = 0;
				resume = false;
				pause = true;buttons.gameObject.SetActive(false);
					Heyzap.HZInterstitialAd.Show();
			}
			}
			
			// Pause overlay: resume undoes every flag set by the pause button, retry reloads the
			// current scene, and home loads Menu.
			if (pause) {
				GUI.DrawTexture(new Rect (0, 0, originalWidth, originalHeight), gameBG);
				GUI.DrawTexture(new Rect (originalWidth/2-270, originalHeight/2-230, 540, 400), pausebgtext);
				if (GUI.Button(new Rect (originalWidth/2-252, originalHeight/2-130, 275, 80), "", resumestyle)) {
					buttons.gameObject.SetActive(true);
					audio.PlayOneShot (btnaudio);
					gameover = false;
					Time.timeScale = 1;
					resume = true;
					pause = false;
					
				}
				
				if (GUI.Button(new Rect (originalWidth/2-252, originalHeight/2-40, 275, 80), "", retrystyle)) {
					audio.PlayOneShot (btnaudio);
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					Application.LoadLevel(Application.loadedLevel);
					
				}
				
				if (GUI.Button(new Rect (originalWidth/2-252, originalHeight/2+50, 275, 80), "", homestyle)) {
					audio.PlayOneShot (btnaudio);
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					Application.LoadLevel("Menu");
				}
				
			}
			// Drawn every frame once DragonCounter flags success; clearing missionfailed keeps the
			// failed panel below from drawing over it in this pass.
			if ( missionsuccess  ) {
				
				gameover = true;
				missionfailed = false;
				// adstatus makes the progress save and the interstitial run only on the first
				// success frame, since this block repeats on each OnGUI call.
				if(adstatus){buttons.gameObject.SetActive(false);
					if(Application.loadedLevelName == "GamePlay"){
				// For each helicopterlevelN flag equal to 1, helicopterLevelCompleted is raised to
				// at least N+1 and never lowered; for example, helicopterlevel3 set with a stored
				// 2 writes 4. GetInt returns 0 for missing keys.
				if(PlayerPrefs.GetInt("helicopterlevel1") == 1){		
					int leveltomake1 = PlayerPrefs.GetInt("helicopterLevelCompleted");
					if(leveltomake1 < 2){
						PlayerPrefs.SetInt("helicopterLevelCompleted",2);
					}
				}
				if(PlayerPrefs.GetInt("helicopterlevel2") == 1){		
					int leveltomake2 = PlayerPrefs.GetInt("helicopterLevelCompleted");
					if(leveltomake2 < 3){
						PlayerPrefs.SetInt("helicopterLevelCompleted",3);
					}
				}
				if(PlayerPrefs.GetInt("helicopterlevel3") == 1){		
					int leveltomake3 = PlayerPrefs.GetInt("helicopterLevelCompleted");
					if(leveltomake3 < 4){
						PlayerPrefs.SetInt("helicopterLevelCompleted",4);
					}
				}
				if(PlayerPrefs.GetInt("helicopterlevel4") == 1){		
					int leveltomake4 = PlayerPrefs.GetInt("helicopterLevelCompleted");
					if(leveltomake4 < 5){
						PlayerPrefs.SetInt("helicopterLevelCompleted",5);
					}
				}
				if(PlayerPrefs.GetInt("helicopterlevel5") == 1){		
					int leveltomake5 = PlayerPrefs.GetInt("helicopterLevelCompleted");
					if(leveltomake5 < 6){
						PlayerPrefs.SetInt("helicopterLevelCompleted",6);
					}
				}
				if(PlayerPrefs.GetInt("helicopterlevel6") == 1){		
					int leveltomake6 = PlayerPrefs.GetInt("helicopterLevelCompleted");
					if(leveltomake6 < 7){
						PlayerPrefs.SetInt("helicopterLevelCompleted",7);
					}
				}
				if(PlayerPrefs.GetInt("helicopterlevel7") == 1){		
					int leveltomake7 = PlayerPrefs.GetInt("helicopterLevelCompleted");
					if(leveltomake7 < 8){
						PlayerPrefs.SetInt("helicopterLevelCompleted",8);
					}
				}
				if(PlayerPrefs.GetInt("helicopterlevel8") == 1){		
					int leveltomake8 = PlayerPrefs.GetInt("helicopterLevelCompleted");
					if(leveltomake8 < 9){
						PlayerPrefs.SetInt("helicopterLevelCompleted",9);
					}
				}
				
					}
				GoogleMobileAdsDemoScript.ShowInterstitial();
				adstatus=false;}
					
				
				GUI.DrawTexture(new Rect (0, 0, originalWidth, originalHeight), gameBG);
				GUI.DrawTexture(new Rect (originalWidth/2-270, originalHeight/2-230, 540, 400), completebgtext);
				
				if (GUI.Button (new Rect (originalWidth/2-252, originalHeight/2-130, 275, 80), "", nextstyle)) {
					audio.PlayOneShot (btnaudio);
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					Application.LoadLevel ("LevelSelection");
				}
				
				if (GUI.Button(new Rect (originalWidth/2-252, originalHeight/2-40, 275, 80), "", retrystyle)) {
					audio.PlayOneShot (btnaudio);
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					Application.LoadLevel(Application.loadedLevel);
				}
				
				if (GUI.Button(new Rect (originalWidth/2-252, originalHeight/2+50, 275, 80), "", homestyle)) {
					audio.PlayOneShot (btnaudio);
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					Application.LoadLevel ("Menu");
				}
			}
			// Reached by timeout or zero health; adstatus limits the interstitial to the first
			// frame, and only retry and home are offered.
			if (missionfailed) {
				
				gameover = true;
				if(adstatus){buttons.gameObject.SetActive(false);
					GoogleMobileAdsDemoScript.ShowInterstitial();
					adstatus=false;}
					
				
				GUI.DrawTexture(new Rect (0, 0, originalWidth, originalHeight), gameBG);
				GUI.DrawTexture (new Rect (originalWidth/2-270, originalHeight/2-230, 540, 400), failedbgtext);
				if (GUI.Button (new Rect (originalWidth/2-252, originalHeight/2-90, 275, 80), "", retrystyle)) {
					audio.PlayOneShot (btnaudio);
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					Application.LoadLevel (Application.loadedLevel);
				}
				if (GUI.Button (new Rect (originalWidth/2-252, originalHeight/2+10, 275, 80), "", homestyle)) {
					audio.PlayOneShot (btnaudio);
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					Application.LoadLevel ("Menu");
				}
			}
		}
		GUI.matrix = svMat; // restore matrix 
	}
}
