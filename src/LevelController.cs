/*
 * Enables a level-specific subset of ten helicopter objects when the scene starts, using the
 * helicopterlevel1 to helicopterlevel8 flags that the level-selection screen writes to
 * PlayerPrefs. The flags are checked from 1 upward, and the first one equal to 1 picks the branch.
 * Each branch sets all ten objects explicitly, so the result never depends on how they were left
 * in the scene. With no flag set, every helicopter is hidden.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

	/// <summary>
	/// All ten must be assigned in the Inspector. Every branch of Start calls SetActive on each
	/// one, so a missing reference stops Start with an exception.
	/// </summary>
	public GameObject helicopter1;
	public GameObject helicopter2;
	public GameObject helicopter3;
	public GameObject helicopter4;
	public GameObject helicopter5;
	public GameObject helicopter6;
	public GameObject helicopter7;
	public GameObject helicopter8;
	public GameObject helicopter9;
	public GameObject helicopter10;

	// Use this for initialization
	void Start ()
	{
		// GetInt returns 0 for a key that was never saved, so before any level is chosen the chain
		// falls through to the final else. Level 1 shows helicopters 1 and 2.
		if (PlayerPrefs.GetInt("helicopterlevel1") == 1) {
			helicopter1.SetActive(true);
			helicopter2.SetActive(true);
			helicopter3.SetActive(false);
			helicopter4.SetActive(false);
			helicopter5.SetActive(false);
			helicopter6.SetActive(false);
			helicopter7.SetActive(false);
			helicopter8.SetActive(false);
			helicopter9.SetActive(false);
			helicopter10.SetActive(false);
		}else if(PlayerPrefs.GetInt("helicopterlevel2") == 1) {
			helicopter1.SetActive(false);
			helicopter2.SetActive(false);
			helicopter3.SetActive(true);
			helicopter4.SetActive(true);
			helicopter5.SetActive(true);
			helicopter6.SetActive(false);
			helicopter7.SetActive(false);
			helicopter8.SetActive(false);
			helicopter9.SetActive(false);
			helicopter10.SetActive(false);
		}else if(PlayerPrefs.GetInt("helicopterlevel3") == 1) {
			helicopter1.SetActive(true);
			helicopter2.SetActive(false);
			helicopter3.SetActive(false);
			helicopter4.SetActive(true);
			helicopter5.SetActive(false);
			helicopter6.SetActive(false);
			helicopter7.SetActive(true);
			helicopter8.SetActive(true);
			helicopter9.SetActive(false);
			helicopter10.SetActive(false);
		}else if(PlayerPrefs.GetInt("helicopterlevel4") == 1) {
			helicopter1.SetActive(true);
			helicopter2.SetActive(true);
			helicopter3.SetActive(true);
			helicopter4.SetActive(true);
			helicopter5.SetActive(true);
			helicopter6.SetActive(true);
			helicopter7.SetActive(true);
			helicopter8.SetActive(false);
			helicopter9.SetActive(false);
			helicopter10.SetActive(false);
		}else if(PlayerPrefs.GetInt("helicopterlevel5") == 1) {
			helicopter1.SetActive(true);
			helicopter2.SetActive(false);
			helicopter3.SetActive(false);
			helicopter4.SetActive(false);
			helicopter5.SetActive(true);
			helicopter6.SetActive(true);
			helicopter7.SetActive(true);
			helicopter8.SetActive(true);
			helicopter9.SetActive(true);
			helicopter10.SetActive(true);
		}else if(PlayerPrefs.GetInt("helicopterlevel6") == 1) {
			helicopter1.SetActive(true);
			helicopter2.SetActive(true);
			helicopter3.SetActive(true);
			helicopter4.SetActive(true);
			helicopter5.SetActive(true);
			helicopter6.SetActive(true);
			helicopter7.SetActive(true);
			helicopter8.SetActive(true);
			helicopter9.SetActive(true);
			helicopter10.SetActive(true);
		}else if(PlayerPrefs.GetInt("helicopterlevel7") == 1) {
			helicopter1.SetActive(true);
			helicopter2.SetActive(true);
			helicopter3.SetActive(true);
			helicopter4.SetActive(true);
			helicopter5.SetActive(true);
			helicopter6.SetActive(true);
			helicopter7.SetActive(true);
			helicopter8.SetActive(true);
			helicopter9.SetActive(true);
			helicopter10.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("helicopterlevel8") == 1) {
			helicopter1.SetActive(true);
			helicopter2.SetActive(true);
			helicopter3.SetActive(true);
			helicopter4.SetActive(true);
			helicopter5.SetActive(true);
			helicopter6.SetActive(true);
			helicopter7.SetActive(true);
			helicopter8.SetActive(true);
			helicopter9.SetActive(true);
			helicopter10.SetActive(true);
		}
		else {
			helicopter1.SetActive(false);
			helicopter2.SetActive(false);
			helicopter3.SetActive(false);
			helicopter4.SetActive(false);
			helicopter5.SetActive(false);
			helicopter6.SetActive(false);
			helicopter7.SetActive(false);
			helicopter8.SetActive(false);
			helicopter9.SetActive(false);
			helicopter10.SetActive(false);
		}
	}

}
