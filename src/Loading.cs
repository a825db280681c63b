using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	

	void Start () {
		// WaitForSeconds uses scaled time, so a zero timeScale would stall the 7 s wait.
		Time.timeScale = 1.0f;
		StartCoroutine (wait());
	}

	// Update is called once per frame
	void Update () {
		
	}

	
	IEnumerator wait()
	{
		yield return new WaitForSeconds(7);
		Application.LoadLevel("Home");
	}

}
