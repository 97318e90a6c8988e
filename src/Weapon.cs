/*
 * Drives a touch-controlled gun. A touch on the fire button calls Fire and then blocks that button
 * for a second, and a touch on the lock button enables locking for lockTargetTime. Fire either
 * casts one ray per pellet from Head (ten for a shotgun), applying Health damage and force, or
 * launches a projectile and configures its Explosive and MissileGuidance with this weapon's
 * values. Update runs target search, recoil recovery and the slider animations that Fire primes,
 * and OnGUI draws the crosshair and a jittered lock marker.
 */
using UnityEngine;
using System.Collections;

public class Weapon : MonoBehaviour {
	
	private Vector3 scale1;

	public GameObject lockBtnActive;
	public GameObject fireBtnActive;
	public GUITexture btnFire_GUITexture;
	public Texture2D[] btnFire_Textures;
	public GUITexture btnLock_GUITexture;
	public Texture2D[] btnLock_Textures;

	public float lockTargetTime;
	public bool lockTarget=false;

	private float originalWidth = 1024;
	private float originalHeight = 768;

	private bool fireButtonDisable=false;
	private bool isTouched=false;

	public WeaponType weaponType;
	public AmmoType ammoType;
	/// <summary>
	/// Upper bound for disperse: shotguns jump straight to it on each shot, and automatic weapons
	/// climb toward it.
	/// </summary>
	public float errorLimit = 0.5f;
	public int Damage = 50;
	public int Force = 10;
	public int launchForce = 50;

	public enum AmmoType {
		Raycast,
		Projectile
		
	}
	public enum WeaponType {
		Pistol,
		Rifle,
		Shotgun,
		GatlingGun,
		GrenadeLauncher,
		MissileLauncher
		
	}
	public GameObject BulletPrefab;
	public GameObject BulletSpawnPoint;
	public GameObject MuzzleFlashPrefab;
	public GameObject MovableModel;
	public GameObject Head;
	public float recoilSpeed=1;
	private float initRecoilSpeed = 0.2f;
	public float recoilVertical=0.1f;
	public float sliderDis=0.2f;
	public float sliderSpeed=1;
	private float initSliderSpeed = 0.49f;
	/// <summary>
	/// Spread of the ray directions; Update resets it to zero when the left mouse button is
	/// released.
	/// </summary>
	public float disperse;
	public float FireRate = 0.05f;
	public Texture2D crosshairTexture;
	public Texture2D lockedTexture;
	private Vector3 reloadOffset;
	private Vector3 reloadOffsetWorld;
	private Vector3 newPos;
	private Vector3 newDir;
	private Vector3 newDirCam;
	private Vector3 newPosMovable;
	public float sliderTorque;
	private float currentTorque;
	private float refVel;
	private RaycastHit hit;
	private GameObject flash;
	private int bulletsIn1Shot=1;
	private AudioSource audioSource;
	public AudioClip[] ShootingSounds;
	
	float FireTimeStamp = 0;
	bool automatic = false;
	private float initFOV=60;
	

	public bool recoil = true;
	public bool zoomable;
	public float lockDistance=400;
	public string[] enemyTags;
	private GameObject target;
	private Vector3 lockGuiNoise = Vector3.zero;
	

	// Use this for initialization
	void Start () {

		lockTarget=false;
		isTouched=false;
		fireButtonDisable=false;
	
		if (weaponType == WeaponType.Shotgun) {
			bulletsIn1Shot = 10;
		} else {
			bulletsIn1Shot = 1;
		}
		audioSource = gameObject.AddComponent<AudioSource>();
		initFOV = Camera.main.camera.fieldOfView;
		if (weaponType == WeaponType.Rifle || weaponType == WeaponType.GatlingGun) {
			automatic = true;
		}

		StartCoroutine("Noises");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonUp(0)) { 
			disperse = 0;
		}
		
		if (lockTarget) {
			LocateTarget();
		}
		
		if (recoil) {
			RecoilRecovery();
		}

		if ((sliderDis > 0) && MovableModel && (initSliderSpeed < sliderSpeed)) {
			Vector3 initPos = MovableModel.transform.parent.position;
			reloadOffsetWorld = transform.TransformDirection(reloadOffset);
			newPosMovable = MovableModel.transform.position + reloadOffsetWorld;
			// newPosMovable is recomputed from the current position each frame, so the model eases
			// toward its parent's position as initSliderSpeed / sliderSpeed grows, e.g. from 0.2
			// to 1 over 0.8 s when sliderSpeed is 1.
			MovableModel.transform.position = Vector3.Lerp(newPosMovable, initPos, initSliderSpeed / sliderSpeed);
			initSliderSpeed += Time.deltaTime;
		}
		
		
		if (currentTorque > 0 && MovableModel) {
			 MovableModel.transform.Rotate(new Vector3(0,0,currentTorque));
			 // SmoothDamp eases the spin toward zero with a 0.5 s smoothing time.
			 currentTorque=Mathf.SmoothDamp(currentTorque,0,ref refVel,0.5f);
		}

		if (Input.touchCount>0)
		{
			foreach  (Touch touch in Input.touches){
				// While FireWaitTime holds fireButtonDisable, neither firing nor the fire texture
				// reset happens; the lock block below still clears isTouched on Ended.
				if(!fireButtonDisable)
				{
				// isTouched stops a second Began touch from firing or locking until some touch
				// ends.
				if (touch.phase == TouchPhase.Began && btnFire_GUITexture.HitTest(touch.position) && 
					!GUI_Controller.missionfailed && !GUI_Controller.missionsuccess && !GUI_Controller.pause && !isTouched)
				{
					isTouched=true;
					Fire();
					StartCoroutine("FireWaitTime");
				}
				if (touch.phase == TouchPhase.Ended && !GUI_Controller.missionfailed && !GUI_Controller.missionsuccess && !GUI_Controller.pause)
				{
					isTouched=false;
					btnFire_GUITexture.texture=btnFire_Textures[0];
				}
				
				}
				
				if (touch.phase == TouchPhase.Began && btnLock_GUITexture.HitTest(touch.position) && 
				    !GUI_Controller.missionfailed && !GUI_Controller.missionsuccess && !GUI_Controller.pause && !isTouched)
				{
					isTouched = true;
					StartCoroutine("LockTargetTime");
					btnLock_GUITexture.texture=btnLock_Textures[1];
				}
				if (touch.phase == TouchPhase.Ended && !GUI_Controller.missionfailed && !GUI_Controller.missionsuccess && !GUI_Controller.pause)
				{
					isTouched=false;
				}
			}
		}
	}

	public void Fire() {
		// With FireRate 0.05, a shot at t = 1.00 blocks further shots until t passes 1.05.
		if (Time.time > FireTimeStamp) {
			FireTimeStamp = Time.time + FireRate;

			if (weaponType == WeaponType.Shotgun) {
				disperse = errorLimit;
			}

			Vector3 spawnPoint;
			Quaternion spawnRotation;

			if (BulletSpawnPoint) {
				spawnRotation = BulletSpawnPoint.transform.rotation;
				spawnPoint = BulletSpawnPoint.transform.position;
			} else {
				spawnPoint = transform.position;
				spawnRotation = transform.rotation;
			}

			//Using Raycast to generate bullet damage

			if (ammoType == AmmoType.Raycast) {
				int hitCount=0;

				for (int i = 0; i < bulletsIn1Shot; i++)
				{
					Vector3 randomDir = new Vector3(Random.Range(-disperse, disperse), Random.Range(-disperse, disperse), Random.Range(-disperse, disperse));

					// Dividing by 100 means a disperse of 0.5 tilts each ray at most 0.005 per
					// axis off Head's forward.
					randomDir = randomDir / 100;

					Vector3 newRadiusDirection = Head.transform.forward + randomDir;

					// Rays start at Head rather than at the spawn point, so hits follow the view
					// while bullet visuals start at the spawn point.
					if (Physics.Raycast(Head.transform.position, newRadiusDirection, out hit))
					{
						Debug.DrawLine(transform.position, hit.point);

						if (weaponType == WeaponType.Shotgun){
							// Misses take no entry, so they leave later entries unchanged.
							targets[hitCount]=hit;
							hitCount++;
						}
						
						
						//If it has health then apply damage
						if (hit.transform.GetComponent<Health>()){
							hit.transform.GetComponent<Health>().ReduceHealth (Damage, hit.transform);

							Debug.Log("Damage Produce By Player Raycast : " + Damage);

						}
							
						//If a rigidbody add force
						if (hit.rigidbody) {
							Vector3 force = new Vector3(Force * transform.forward.x, Force * transform.forward.y, Force * transform.forward.z );
							hit.rigidbody.AddForceAtPosition(force, hit.point);
						}
						
						if (BulletPrefab)
						{
							
										GameObject go = (GameObject) Instantiate(BulletPrefab, spawnPoint, spawnRotation);
										// The spawned bullet's GenericBullet gets the ray hit; in
										// the miss branch below it gets none.
										go.GetComponent<GenericBullet>().target = hit;
										go.transform.parent = transform;

						}
						
						
					} 
					else {
						Debug.Log("Bullet has hit : Nothing");

								if (BulletPrefab)
								{
									GameObject go = (GameObject) Instantiate(BulletPrefab, spawnPoint, spawnRotation);
									go.transform.parent = transform;

								}
					}
				}
			}



			// Projectile mode spawns one object per shot regardless of bulletsIn1Shot, and the
			// prefab must have a Rigidbody.
			if (ammoType == AmmoType.Projectile && BulletPrefab) {
				GameObject go = (GameObject) Instantiate(BulletPrefab, spawnPoint, spawnRotation);
				go.transform.rigidbody.AddForce(go.transform.forward * launchForce, ForceMode.Impulse);
				if (go.GetComponent<Explosive>()) {
					Explosive explosive = go.GetComponent<Explosive>();
					explosive.damage = Damage;
					explosive.force = Force;
				}
				if (go.GetComponent<MissileGuidance>()) {
					MissileGuidance mg = go.GetComponent<MissileGuidance>();
					// target may be null; when lockTarget is on, the missile can then search by
					// tag itself.
					mg.target = target;
					mg.owner = transform;
					mg.enemyTags = enemyTags;
					mg.lockTarget = lockTarget;
					mg.lockDistance = lockDistance;
				}
			}
			
			
			
			if (MuzzleFlashPrefab) {
				flash = (GameObject) Instantiate(MuzzleFlashPrefab, spawnPoint, spawnRotation);
				flash.transform.parent = transform;
			}
			
			MovableEffect();
			
			if (automatic) {
				// Adds 25 per second of frame time per shot, capped at errorLimit; e.g. with 0.02
				// s frames each shot adds 0.5, reaching the default cap at once.
				disperse += Time.deltaTime * 25;
				disperse = Mathf.Clamp(disperse, 0, errorLimit);
			}
			
			if (recoil) {
				initRecoilSpeed=0.2f;
				newDirCam = Head.transform.forward + new Vector3(0,recoilVertical/2,0);
			}
			
			if (ShootingSounds.Length>0) {
				audioSource.PlayOneShot(ShootingSounds[Random.Range(0, ShootingSounds.Length)]);
			}
		}
	}

	private RaycastHit[] targets = new RaycastHit[10];

	IEnumerator Noises () {
		if (target){
			// Integer Random.Range excludes its upper bound, so the offset is 0 to 3 pixels in x
			// and 0 or 1 in y.
			lockGuiNoise = new Vector3(Random.Range(0,4), Random.Range(0,2),Random.Range(0,2));
		}
		// Waits 0, 0.1 or 0.2 s before restarting itself, so the jitter keeps running for this
		// component's lifetime.
		yield return new WaitForSeconds(Random.Range(0,3) * 0.1f);
		StartCoroutine("Noises");
	}

	void LocateTarget () {
		// Searches only while no target is held; the ray along Head's forward reaches at most
		// lockDistance and must hit an object whose tag is in enemyTags.
		if (!target && Physics.Raycast(Head.transform.position, Head.transform.forward, out hit, lockDistance)) {
			foreach (string tag in enemyTags) {
				if (hit.transform.tag == tag) {
					target = hit.transform.gameObject;
					Debug.Log("Target Name: " + target.name);
					break;
				}
			}
		}

		if (Input.GetMouseButtonDown(1)) {
			target = null;
		}
	}

	void MovableEffect () {
		if (MovableModel) {
			
			if (sliderDis > 0) {
				initSliderSpeed=0.2f;
				reloadOffset = new Vector3(0,0,-sliderDis);
				reloadOffsetWorld = transform.TransformDirection(reloadOffset);
				newPosMovable = MovableModel.transform.position + reloadOffsetWorld;
			}
			if (sliderTorque > 0) {
				currentTorque=sliderTorque;
				
			}
		}
	}
	
	void RecoilRecovery () {
		Vector3 initDirection = transform.root.transform.forward;		
		if (initRecoilSpeed<recoilSpeed) {
			newDirCam = Head.transform.forward + new Vector3(0,recoilVertical/2,0);
			// Each frame the Head starts half of recoilVertical above its current forward and
			// lerps toward the root's forward by initRecoilSpeed / recoilSpeed, settling once that
			// fraction reaches 1.
			Head.transform.forward = Vector3.Lerp(newDirCam, initDirection, initRecoilSpeed / recoilSpeed);
			initRecoilSpeed += Time.deltaTime;
		}	
	}
	
	void OnGUI(){

		if (!GUI_Controller.missionfailed && !GUI_Controller.pause && !GUI_Controller.missionsuccess)
		{
			GUI.DrawTexture(new Rect((Screen.width/2-crosshairTexture.width/4),(Screen.height/2-crosshairTexture.height/4),crosshairTexture.width/2,crosshairTexture.height/2), crosshairTexture);

		}
		if (target && lockedTexture) {
			// A positive dot product means the target is in front; if it is behind or off screen,
			// the lock is dropped.
			if (Vector3.Dot(transform.forward, target.transform.position - transform.position) > 0) {
				Vector3 targetPos = Camera.main.camera.WorldToScreenPoint(target.transform.position);
				Rect lockBounds = new Rect(0,0,Screen.width, Screen.height);
				if (lockBounds.Contains(targetPos)) {
					float dist = Vector3.Distance(transform.position, target.transform.position);
					if (dist > lockDistance) {
						dist = lockDistance;
					}
					// Scale falls from 0.55 at zero range to 0.1 at lockDistance or beyond; e.g.
					// with lockDistance 400, a dist of 200 gives 200/800*0.9+0.1 = 0.325.
					float scale = (lockDistance - dist) / (lockDistance * 2) * 0.9f + 0.1f;
					targetPos += lockGuiNoise;
					// GUI y grows downward while screen y grows upward, so y is flipped against
					// Screen.height.
					GUI.DrawTexture(new Rect(targetPos.x - (lockedTexture.width * scale)/2,Screen.height - targetPos.y - (lockedTexture.height * scale)/2, lockedTexture.width * scale, lockedTexture.height *scale), lockedTexture);
				} else {
					target = null;
				}
			} else {
				target = null;
			}
		}
	}

	IEnumerator LockTargetTime()
	{
		
		lockTarget = true;
		yield return new WaitForSeconds(lockTargetTime);
		
		// Clearing lockTarget stops new searches but keeps any target already found.
		lockTarget = false;

		lockBtnActive.SetActive(false);
		yield return new WaitForSeconds(1f);
		lockBtnActive.SetActive(true);
		


	}

	IEnumerator FireWaitTime()
	{
		
		fireButtonDisable = true;
		

		fireBtnActive.SetActive(false);
		yield return new WaitForSeconds(1);
		fireButtonDisable = false;

		fireBtnActive.SetActive(true);
	}
}
