/*
 * Button handlers for a menu panel. Most buttons forward to the ad manager and Play loads the
 * Garage scene. Exit shows a banner and the EPanel confirmation; Yes quits and No hides both
 * again.
 */
using UnityEngine;

public class PanelContoller : MonoBehaviour {

	public GameObject EPanel;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void  btnMore()
	{
		ADManager.MoreGameDortaRa ();
	}

	public void  btnRate()
	{
		ADManager.RateUS ();
	}

	public void btnUnlockLevels ()
	{

	}

	public void btnRemoveAdd ()
	{

	}

	public void btnFb ()
	{
		ADManager.FaceBookPellaLia ();
	}

	public void  btnPlay()
	{
		Application.LoadLevel ("Garage");
	}

	public void  btnExit()
	{
		ADManager.BackPress ();

		ADManager.ShowBannerNative(9);
		EPanel.gameObject.SetActive (true);
	}

	public void  btnYes()
	{
		Application.Quit ();
	}

	public void btnNo()
	{
		ADManager.HideBannerNative ();
		EPanel.gameObject.SetActive (false);
	}


}
