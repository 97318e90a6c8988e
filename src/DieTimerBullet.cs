/*
 * Destroys its own GameObject dieTime seconds after it starts.
 */
using UnityEngine;

public class DieTimerBullet : MonoBehaviour {

    float t;
    public float dieTime = 10f;

    void Start () {
        Invoke("Kill", dieTime);
    }
    void Kill(){
        Destroy(gameObject);
    }
}
