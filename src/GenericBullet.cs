using UnityEngine;

/// <summary>
/// Visible bullet of a raycast weapon: flies from where it spawned to the point that the ray hit,
/// then removes itself. A miss hands it no target, and it flies range units straight ahead.
/// </summary>
public class GenericBullet : MonoBehaviour {

	[HideInInspector]
	public RaycastHit target;
	public float speed = 300;
	public float range = 400;

	Vector3 end;

	void Start () {
		end = target.transform ? target.point : transform.position + transform.forward * range;
	}

	// Update is called once per frame
	void Update () {
		float step = speed * Time.deltaTime;
		if (Vector3.Distance(transform.position, end) <= step)
		{
			Destroy(gameObject);
		}
		else
		{
			transform.position = Vector3.MoveTowards(transform.position, end, step);
		}
	}
}
