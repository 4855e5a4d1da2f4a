/*
 * Runs the main menu by raycasting taps onto button objects. With AREA_SELECT at 0, taps on the
 * main buttons open an external page, quit the app, or open the area picker. At 1, the picker's
 * buttons are shown, and a tap on day, night or drift plays a click, shows an interstitial ad and
 * schedules that scene to load after a delay. Escape returns from the picker to the main buttons.
 */
using UnityEngine;

public class Menu : MonoBehaviour 
{
//Buttons & Sound
	public	AudioClip Click;
	private RaycastHit hit;
	public	GameObject Start_Game;
	public	GameObject More;
	public	GameObject Exit;
	public	GameObject DAY;
	public	GameObject NIGHT;
	public	GameObject DRIFT;
	public	GameObject RACE;
	/// <summary>
	/// 0 shows the main buttons and 1 shows the area picker. It is public, so it can also be set in
	/// the Inspector.
	/// </summary>
	public	int AREA_SELECT;
	public  GUISkin main;
    private int LOADING;
    /// <summary>
    /// A mode tap stores the scene name and a Time.time deadline here, and the LOADING branch of
    /// Update reads them.
    /// </summary>
    private string level;
    private float loadAt;
    AdmobVNTIS_Interstitial interstitial;

	void OnGUI ()
	{
		// LOADING is set to 1 on a mode tap so a full-screen box covers the menu while the ad shows
		// and until the scene loads.
		if(LOADING == 1)
		{
			GUI.skin = main;
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),"","Box");
		}
	}

	void Start () 
	{

		DAY.SetActive(false);
		NIGHT.SetActive(false);

		// GameObject.Find returns null when no object has this name, and the GetComponent call on
		// it then throws, so the scene must contain this object.
		interstitial = GameObject.Find ("AdmobVNTISInterstitialObject").GetComponent ("AdmobVNTIS_Interstitial") as AdmobVNTIS_Interstitial;

        LOADING = 0;
        // A drift round that timed out leaves TIME_OUT at 1; every round comes back through here.
        DriftMode.TIME_OUT = 0;
        // Keeps the device screen from sleeping while the menu and the later scenes run.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}


	void Update()
	{
        // The chosen scene loads 3.2 seconds after the mode tap; until then the menu takes no taps.
        if (LOADING == 1)
        {
            if (Time.time >= loadAt) Application.LoadLevel(level);
            return;
        }

        if (AREA_SELECT == 1)
        {

            if (Input.GetMouseButtonUp(0))
            {
                // Each mode button gets its own block and its own raycast, and the three handlers
                // differ only in the scene name they schedule.
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) if (hit.collider.gameObject == DAY)
                {
                    AudioSource.PlayClipAtPoint(Click, new Vector3(0f, 1f, -10f));
                    LOADING = 1;

                    interstitial.showInterstitialImmediately();
                    level = "GAME_DAY";
                    // For example, a tap on DAY at Time.time 10 sets loadAt to 13.2, and the early
                    // return at the top of Update loads GAME_DAY on the first frame at or after
                    // 13.2.
                    loadAt = Time.time + 3.2f;
                }

            }

            if (Input.GetMouseButtonUp(0))
            {
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) if (hit.collider.gameObject == NIGHT)
                {
                    AudioSource.PlayClipAtPoint(Click, new Vector3(0f, 1f, -10f));
                    LOADING = 1;

                    interstitial.showInterstitialImmediately();
                    level = "GAME_NIGHT";
                    loadAt = Time.time + 3.2f;
                }

            }

            if (Input.GetMouseButtonUp(0))
            {
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) if (hit.collider.gameObject == DRIFT)
                {
                    AudioSource.PlayClipAtPoint(Click, new Vector3(0f, 1f, -10f));
                    LOADING = 1;

                    interstitial.showInterstitialImmediately();
                    level = "DRIFT_MODE";
                    loadAt = Time.time + 3.2f;
                }

            }

            // GetKey is true on every frame the key is held. The else branch re-shows the picker
            // on each frame it is not held, which undoes the hiding of DAY and NIGHT done in
            // Start.
            if (Input.GetKey(KeyCode.Escape))
            {
                Start_Game.GetComponent<Renderer>().enabled = true;
                More.GetComponent<Renderer>().enabled = true;
                Exit.GetComponent<Renderer>().enabled = true;
                DRIFT.SetActive(false);
                RACE.SetActive(false);
                DAY.SetActive(false);
                NIGHT.SetActive(false);
                AREA_SELECT = 0;
                return;
            }
            else
            {
                Start_Game.GetComponent<Renderer>().enabled = false;
                More.GetComponent<Renderer>().enabled = false;
                Exit.GetComponent<Renderer>().enabled = false;
                DAY.SetActive(true);
                NIGHT.SetActive(true);
                DRIFT.SetActive(true);
                RACE.SetActive(true);
            }
        }


		if(Input.GetMouseButtonUp(0)&AREA_SELECT==0)
		{
			if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))if(hit.collider.gameObject==More)
			{
				AudioSource.PlayClipAtPoint(Click,new Vector3(0f,1f,-10f));
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.otherapp");				
			}				
		}

		if(Input.GetMouseButtonUp(0)&AREA_SELECT==0)
		{
			if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))if(hit.collider.gameObject==Exit)
			{
				AudioSource.PlayClipAtPoint(Click,new Vector3(0f,1f,-10f));				
				Application.Quit();			
			}				
		}

		if(Input.GetMouseButtonUp(0)&AREA_SELECT==0)
		{
			if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))if(hit.collider.gameObject==Start_Game)
			{
				// The picker block above has already run this frame, so the mode buttons appear on
				// the next frame and this same tap cannot also pick a mode.
				AREA_SELECT=1;			
			}				
		}



	}








}
