/*
 * Switches the in-game view between two cameras by tap, records the active one in the static VIEW,
 * and shows an interstitial ad about every 80 seconds. Taps are raycast through whichever camera
 * is on: HOME clears drift mode and loads scene 0, and BUTTON_1 and BUTTON_2 swap the cameras. All
 * taps are ignored once a drift round has timed out. In drift mode the second camera is turned
 * back off on the frame it is found on, so drift play stays in view 1.
 */
using UnityEngine;

public class SmenaKamera : MonoBehaviour 
{
//Buttons & Sound
	private RaycastHit hit;
	public	AudioClip Click;
	/// <summary>
	/// Set to 1 while camera1 is on and 2 while camera2 is on. Other scripts gate on it; for
	/// example, a pickup only counts in view 1.
	/// </summary>
	public	static int VIEW=1;
	public	Camera camera1;
	public	Camera camera2;
	public  Transform Cameras;
	public	GameObject BUTTON_1;
	public	GameObject BUTTON_2;
	public	GameObject HOME;
    AdmobVNTIS_Interstitial interstitial;
    public float Timer;

	void Start () 
	{
        interstitial = GameObject.Find("AdmobVNTISInterstitialObject").GetComponent("AdmobVNTIS_Interstitial") as AdmobVNTIS_Interstitial;
		camera1.enabled = true;
		camera2.enabled = false;

	}


	
	void Update () 
	{
        // Accumulates frame time. For example, once it passes 80 seconds the ad is shown and the
        // count restarts from 0.
        Timer = Timer + Time.deltaTime;
        if (Timer > 80)
        {
            interstitial.showInterstitialImmediately();
            Timer = 0;
        }

		if(CarChange.selectScreen==true)
		{
			BUTTON_1.GetComponent<Renderer>().enabled = false;
			HOME.GetComponent<Renderer>().enabled = false;
		}
		if(CarChange.selectScreen==false)
		{
			BUTTON_1.GetComponent<Renderer>().enabled = true;
			HOME.GetComponent<Renderer>().enabled = true;
		}


		if(camera1.enabled==false&camera2.enabled==true)
		{
			VIEW =2;
			if(DriftMode.DRIFT_MODE==1)
			{
				VIEW =2;
				camera2.enabled = !camera2.enabled;
				camera1.enabled =!camera1.enabled;
				return;
			}
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				VIEW =2;
				camera2.enabled = !camera2.enabled;
				camera1.enabled =!camera1.enabled;
				return;
			}
		}


		if(camera1.enabled==true&camera2.enabled==false)
		{
			VIEW =1;
		}


		if(Input.GetMouseButtonUp(0) & camera1.enabled == true & camera2.enabled == false & DriftMode.TIME_OUT == 0)
		{
			Ray ray = camera1.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit)) if(hit.collider.gameObject == HOME)
			{
				AudioSource.PlayClipAtPoint(Click,camera1.transform.position);
				DriftMode.DRIFT_MODE=0;
				Application.LoadLevel(0);	
				return;
			}
		}


		// Each tap block that swaps cameras or loads a scene returns, so a later block cannot act
		// on the same tap with the camera state just flipped. The BUTTON_1 block comes last, so it
		// has no return.
		if(Input.GetMouseButtonUp(0) & camera1.enabled == false & camera2.enabled == true & DriftMode.TIME_OUT == 0)
		{
			Ray ray = camera2.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit)) if(hit.collider.gameObject == BUTTON_2)
			{
				AudioSource.PlayClipAtPoint(Click,camera1.transform.position);
				camera2.enabled = !camera2.enabled;
				camera1.enabled =!camera1.enabled;
				return;
			}
		}

		if(Input.GetMouseButtonUp(0) & camera1.enabled == true & camera2.enabled == false & DriftMode.TIME_OUT == 0)
		{
			Ray ray = camera1.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit)) if(hit.collider.gameObject == BUTTON_1)
			{
				AudioSource.PlayClipAtPoint(Click,camera1.transform.position);
				camera2.enabled = !camera2.enabled;
				camera1.enabled =!camera1.enabled;
			}
		}

	}
}
