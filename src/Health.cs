/*
 * Tracks hit points. The first time they reach zero or below, it untags the hit object, disables
 * its HeliCopterMovement, counts one kill and adds a Rigidbody so the object falls. When it then
 * touches an object tagged Ground, it waits half a second, spawns effects and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Health : MonoBehaviour 
{
    public GameObject destroyEffect, blastEffect;
    public int HP=100;

    private bool dead;
    private bool counter=true;


    private void Start() {
		counter=true;
    }
    public void ReduceHealth (int damage, Transform hitgameObject) {
        HP -= damage;
        if(HP <= 0 && !dead){
				hitgameObject.gameObject.tag = string.Empty;

				hitgameObject.GetComponent<HeliCopterMovement>().enabled = false;

				// counter keeps the shared DragonCounter tally from counting this object more than
				// once.
				if (counter){
					DragonCounter.killedanimals+=1;
					counter=false;
				}
            	Die();
			}
            
            
    }

    void Die () {
        dead=true;
        gameObject.AddComponent<Rigidbody>();
        rigidbody.mass = 3;
        rigidbody.useGravity=true;
	}

    void OnCollisionEnter(Collision collision)
    {
 	   if(collision.collider.tag == "Ground")
 	   {
 	   		StartCoroutine(waitToDestory());
 	   }
    }

    IEnumerator waitToDestory()
    {
    	Debug.Log("Ground Collision Occur !");
        yield return new WaitForSeconds(0.5f);
 	   	Destroy(this.rigidbody);
 	    if (destroyEffect)
        	{
	            Instantiate(destroyEffect, transform.position, transform.rotation);
	            Instantiate(blastEffect, transform.position, transform.rotation);
	            
        	}
        Destroy(gameObject);
    }
    
}
