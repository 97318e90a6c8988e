using UnityEngine;

/// <summary>
/// Enemy helicopter: flies toward the player's camera until it is within attackDistance and, while
/// play runs, lowers the player's health by damage every attackRate seconds. Health switches it off
/// when the helicopter dies.
/// </summary>
public class HeliCopterMovement : MonoBehaviour {

	public float speed = 5;
	public float attackDistance = 40;
	public int damage = 5;
	public float attackRate = 4;

	float attackTime;

	// Update is called once per frame
	void Update () {
		Vector3 player = Camera.main.transform.position;
		if (Vector3.Distance(transform.position, player) > attackDistance)
		{
			transform.position = Vector3.MoveTowards(transform.position, player, speed * Time.deltaTime);
		}
		// The attack clock runs only while play runs, so it holds on the start panel, in pause and
		// after the result.
		if (!GUI_Controller.gameover)
		{
			attackTime += Time.deltaTime;
			if (attackTime >= attackRate)
			{
				attackTime = 0;
				GUI_Controller.health -= damage;
			}
		}
	}
}
