/*
 * Flies a missile along its forward axis at a speed that grows each physics step up to maxSpeed.
 * After activateTime it steers toward a target, which is either handed in or, when lockTarget is
 * set, the first object found by tag. Once within safeDistance of the target it detonates through
 * an attached Explosive. While the owner faces a target the missile found itself, it draws a lock
 * marker scaled by distance.
 */
using UnityEngine;

public class MissileGuidance : MonoBehaviour {

	[HideInInspector]
	public GameObject target;
	[HideInInspector]
	public Transform owner;
	[HideInInspector]
	public string[] enemyTags;
	public Texture2D lockedTexture;
	[HideInInspector]
	public bool lockTarget;
	[HideInInspector]
	public float lockDistance;
	bool selfLocated;

	float startTime;

	public AudioClip launchSound;

	public float activateTime = 2;
	public float maxAngle = 10;
	public float speed = 2500;
	public float maxSpeed = 5500;
    public float speedFactor = 750;
    public float safeDistance = 5;

	// Use this for initialization
	void Start () {
		startTime = Time.time;
		if (PlayerPrefs.GetInt("FX") == 0) {
			audio.PlayOneShot(launchSound);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (Time.time > startTime + activateTime) {
			Guide ();
		} 
	}

	void FixedUpdate () {
		
		
		// speed is multiplied by fixedDeltaTime, so it acts as a scaled per-second figure; e.g.
		// 2500 gives 50 units/s at a 0.02 s step.
		rigidbody.velocity = transform.forward * speed * Time.fixedDeltaTime;

		//Detonate when close to target
		if (target && Vector3.Distance( transform.position, target.transform.position ) < safeDistance && GetComponent<Explosive>()) {
			GetComponent<Explosive>().Detonate();
		}
		
		//Speedup missile
		if (speed < maxSpeed) {
			speed += speedFactor * Time.fixedDeltaTime;
		}
		
	}

	//Controlling Missile
	void Guide () {
		if (target) {
			Quaternion rot = Quaternion.LookRotation(target.transform.position - transform.position);
			// Using maxAngle * deltaTime as the Slerp fraction turns a share of the remaining
			// angle each frame, e.g. 10 * 0.016 ≈ 16%.
			transform.rotation = Quaternion.Slerp(transform.rotation, rot , maxAngle * Time.deltaTime);
		} else if (lockTarget) {
			foreach (string tag in enemyTags) {
				target = GameObject.FindGameObjectWithTag(tag);
				if (target) {
					selfLocated = true;
					break;
				}
			}
		}
	}

	void OnGUI () {
		if (target && selfLocated && lockedTexture && Vector3.Dot(owner.forward, target.transform.position - owner.position) > 0) {
			Vector3 targetPos = Camera.main.camera.WorldToScreenPoint(target.transform.position);
			Rect lockBounds = new Rect(0,0,Screen.width, Screen.height);
			if (lockBounds.Contains(targetPos)) {
				float dist = Vector3.Distance(owner.position, target.transform.position);
				if (dist > lockDistance) {
					dist = lockDistance;
				}
				float scale = (lockDistance - dist) / (lockDistance * 2) * 0.9f + 0.1f;
				GUI.DrawTexture(new Rect(targetPos.x - (lockedTexture.width * scale)/2,Screen.height - targetPos.y - (lockedTexture.height * scale)/2, lockedTexture.width * scale, lockedTexture.height *scale), lockedTexture);
			}
		}
	}
}
