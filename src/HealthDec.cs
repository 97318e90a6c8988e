using UnityEngine;

/// <summary>
/// Turns on the smoke object once the shared health value falls to 50 or below.
/// </summary>
public class HealthDec : MonoBehaviour 
{
	public GameObject smoke;
	// Use this for initialization
	void Start () 
	{
		smoke.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GUI_Controller.health <= 50)
		{
			// Nothing here turns the smoke off again, so it stays on for the rest of the scene.
			smoke.SetActive(true);
		}
	}
}
