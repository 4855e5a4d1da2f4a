/*
 * Returns to the menu on any tap after a drift round times out, and spawns dirt at the moving
 * car's position.
 */
using UnityEngine;

public class dirt : MonoBehaviour 
{
	public GameObject ok_button;
	public GameObject dirts;
	public GameObject car;

	void Start () 
	{		
	}

	void Update () 
	{
		if(Input.GetMouseButtonUp(0)&DriftMode.TIME_OUT==1)
		{
			DriftMode.DRIFT_MODE=0;
			Application.LoadLevel("MENU");
		}

		// Random.Range with int arguments returns 0 to 9, so this matches about one frame in ten.
		if (Random.Range(0,10) == 1 & CarControllerV2.Speed > 1 & CarControllerV2.Speed < 50)
		{
			Instantiate(dirts, car.transform.position, transform.rotation);
		}
	}
}
