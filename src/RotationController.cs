/*
 * Spins a pickup about its z axis at 90 degrees per second. When an object named Player enters the
 * trigger, it adds 15 to the saved Score, shows a particle object, plays a sound and hides Star.
 */
using UnityEngine;

public class RotationController : MonoBehaviour {
	public GameObject Star;
	public AudioClip SoundToPlay;
	private AudioSource source;
	public GameObject CoinPartcl;
	// Use this for initialization
	void Start () {
	
		// Turning off gravity keeps the pickup in place while it spins.
		GetComponent<Rigidbody>().useGravity=false;
	}
	
	// Update is called once per frame
	void Update () {
		source = GetComponent<AudioSource>();
		if (this.gameObject.name == "Star") {
				Star.transform.Rotate (0f, 0f, 90f * Time.deltaTime);
		} else {

		
			gameObject.transform.Rotate (0f, 0f, 90f * Time.deltaTime);	
		}
	}

	void OnTriggerEnter(Collider obj)
	{
		if (obj.gameObject.name == ("Player"))
		{
			PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score") + 15);
			CoinPartcl.gameObject.SetActive(true);

			//Collect sound
			source.PlayOneShot(SoundToPlay);

			Star.GetComponent<MeshRenderer>().enabled=false;
			Star.GetComponent<BoxCollider>().enabled=false;

		}
	}
}
