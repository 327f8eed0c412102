using UnityEngine;

public class VictoryMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Any of the three inputs above 0.01 returns to the start menu.
		if (Input.GetAxis("ChangeAxe1") > 0.01 || Input.GetAxis("ChangeAxe2") > 0.01 || Input.GetAxis("BackMenu") > 0.01)
		{
			UnityEngine.Application.LoadLevel("StartMenu");
		}
	}
}
