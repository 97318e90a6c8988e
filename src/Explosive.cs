/*
 * Applies Health damage and an explosion impulse to every collider within blastRadius, spawns an
 * optional Effect, then destroys itself. Weapon.Fire fills in damage and force, and detonation
 * comes from a lifeTime timer or, in collision mode, from first contact.
 */
using UnityEngine;

public class Explosive : MonoBehaviour {

	public enum Detonation {
		TimeBased,
		CollisionBased,
		DetonatorBased
	}

	public Detonation detonation;
	public GameObject Effect;

	[HideInInspector]
	public int force;
	[HideInInspector]
	public int damage;

	public float blastRadius;
	public float lifeTime = 3f;
	
	// Use this for initialization
	void Start () {
		// The timer runs in every detonation mode, so a collision-based explosive still goes off
		// after lifeTime.
		Invoke("Detonate", lifeTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter (Collision col) {
		if (detonation == Detonation.CollisionBased) {
			Detonate ();
		}
	}

	public void Detonate () {
		Collider[] colliders = Physics.OverlapSphere(transform.position, blastRadius);
		for (int i = 0; i < colliders.Length; i++) {
			if (colliders[i].GetComponent<Health>()) {
				colliders[i].GetComponent<Health>().ReduceHealth(damage,colliders[i].gameObject.transform);
			}
			if (colliders[i].rigidbody) {
				colliders[i].rigidbody.AddExplosionForce(force, transform.position, blastRadius, 1.0f, ForceMode.Impulse);
			}
		}
		if (Effect) {
			Instantiate(Effect, transform.position, Quaternion.identity);
		}
		Destroy (gameObject);
	}
}
