/*
 * Runs a level countdown and shows the fail panel when the time runs out or the player falls into
 * the death zone. Start hides the banner, finds the player and sets the starting time. Update
 * ticks the shown time down while the static timeflag is true. Both fail paths freeze the player's
 * rigidbody, show FPanel and, guarded by counter, call the ad manager once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelFailed : MonoBehaviour
{
	/// <summary>
	/// This is the number of seconds left. If levelLoaded is outside 0 to 25, it keeps its default
	/// of 0, so the level fails on the first frame.
	/// </summary>
	private float time;
	public Text timer;
	public Transform Player;
	public GameObject FPanel;
	/// <summary>
	/// This field is static, so every instance shares it and other code can read it; Start sets it
	/// back to true on each load.
	/// </summary>
	static public bool timeflag = true;
	/// <summary>
	/// This counter keeps the fail ads to a single call, even though Update re-enters the expired
	/// branch every frame and the death-zone coroutine can also run.
	/// </summary>
	int counter;
	// Use this for initialization
	void Start ()
	{
		ADManager.HideBannerNative ();
		counter=0;
		Player = GameObject.Find("Player").transform;
		Player.GetComponent<Rigidbody>().isKinematic = false;
		timeflag = true;
		if (LevelController.levelLoaded == 0)
			time = 100;
		if (LevelController.levelLoaded == 1)
			time = 100;
		if (LevelController.levelLoaded == 2)
			time = 100;
		if (LevelController.levelLoaded == 3)
			time = 100;
		if (LevelController.levelLoaded == 4)
			time = 100;
		if (LevelController.levelLoaded == 5)
			time = 100;
		if (LevelController.levelLoaded == 6)
			time = 100;
		if (LevelController.levelLoaded == 7)
			time = 100;
		if (LevelController.levelLoaded == 8)
			time = 100;
		if (LevelController.levelLoaded == 9)
			time = 100;
		if (LevelController.levelLoaded == 10)
			time = 100;
		if (LevelController.levelLoaded == 11)
			time = 100;
		if (LevelController.levelLoaded == 12)
			time = 100;
		if (LevelController.levelLoaded == 13)
			time = 100;
		if (LevelController.levelLoaded == 14)
			time = 100;
		if (LevelController.levelLoaded == 15)
			time = 100;
		if (LevelController.levelLoaded == 16)
			time = 100;
		if (LevelController.levelLoaded == 17)
			time = 100;
		if (LevelController.levelLoaded == 18)
			time = 100;
		if (LevelController.levelLoaded == 19)
			time = 100;
		if (LevelController.levelLoaded == 20)
			time = 100;
		if (LevelController.levelLoaded == 21)
			time = 100;
		if (LevelController.levelLoaded == 22)
			time = 100;
		if (LevelController.levelLoaded == 23)
			time = 100;
		if (LevelController.levelLoaded == 24)
			time = 100;
		if (LevelController.levelLoaded == 25)
			time = 100;
	}
	// Update is called once per frame
	void Update ()
	{
		if (timeflag == true) 
		{
			time -= Time.deltaTime;
			// The "f0" format drops decimals and rounds, so 99.6 is shown as 100.
			timer.text =time.ToString("f0");
		}

		if (time <= 0)
		{
			if(counter<1)
			{
				ADManager.ShowBannerNative(9);
				ADManager.Failed();
				counter++;
			}
			Player.GetComponent<Rigidbody>().isKinematic=true;
			timeflag = false;
			FPanel.gameObject.SetActive (true);
		}
	}

	void OnTriggerEnter (Collider obj)
	{
		if (obj.gameObject.name == ("DeathZone")) {
			timeflag = false;

					StartCoroutine (waitforFail ());
		}
	
	}

	IEnumerator waitforFail ()
	{
		yield return new WaitForSeconds (0.5f);
		Player.GetComponent<Rigidbody>().isKinematic=true;
		FPanel.gameObject.SetActive (true);
		if(counter<1)
		{
			ADManager.Failed();
			ADManager.ShowBannerNative(9);
			counter++;
		}

	}
}
