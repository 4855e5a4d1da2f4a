/*
 * Draws the on-screen text: a one-time welcome button on the car select screen, worded for drift
 * or free mode, and, during free play, a counter of found objects out of 50 that pickups raise
 * through the static FINDS.
 */
using UnityEngine;

public class TEXTS : MonoBehaviour 
{
	public	static int FINDS;
	/// <summary>
	/// It is not reset in Start, so once the welcome is dismissed it stays hidden for the rest of
	/// the run.
	/// </summary>
	public	static int WELCOME;
	public GameObject LOGO;
	public GameObject LOGO2;

	void Start () 
	{
		FINDS=0;
	}

	void OnGUI () 
	{ 
		//Welcome Screen

		if(WELCOME==0)
		{
			if(CarChange.selectScreen==true&DriftMode.DRIFT_MODE==1) if (GUI.Button(new Rect(Screen.width/2-250, Screen.height/2-200, 500,300),"Welcome to Drift Mode! \n\n\n You need : \n\n\n Driftout and earn points! \n\n Get driving experience! \n\n\n Good luck!"))
			WELCOME =1;

			if(CarChange.selectScreen==true&DriftMode.DRIFT_MODE==0) if (GUI.Button(new Rect(Screen.width/2-250, Screen.height/2-200, 500,300),"Welcome to Buggy simulator 2015! \n\n\n Features : \n\n\n Explore the world! \n\n Collect all the hidden objects! \n\n Get driving experience! \n\n\n Good luck!"))
			WELCOME =1;
		}

		//Game time

		if(CarChange.selectScreen==false)
		{
			Destroy(LOGO);
			Destroy(LOGO2);
            GUI.skin.label.fontSize = 28;
			if(DriftMode.DRIFT_MODE==0)
			{
				GUI.Button(new Rect(0,Screen.height/2-140,300,100),"");
				GUI.Label(new Rect(20,Screen.height/2-120,340,260),"Find Objects "+FINDS+"/50");						
			}	
		}
	}
     
	void Update () 
	{
	}
}
