/*
 * A headlight switch: a tap raycast onto this object flips a local flag and copies it to the car's
 * static headlight setting. Both this button and the linked light are hidden while the car select
 * screen is up.
 */
using UnityEngine;



public class LightButton : MonoBehaviour 
{
	public	Transform Cameras;
	public	AudioClip Click;
	private RaycastHit hit;
	public	GameObject light;
	private bool LIGHT_Control;
	void Start () 
	{
		// Headlights start off in each scene, so the local flag and the car's setting agree before
		// the first tap.
		LIGHT_Control=false;
		CarControllerV2.headLightsOn=false;
	}

	void Update () 
	{
		if(CarChange.selectScreen==true)
		{
			light.GetComponent<Renderer>().enabled = false;
		}
		
		if(CarChange.selectScreen==false)
		{
		light.GetComponent<Renderer>().enabled = true;
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit)) if(hit.collider.gameObject == gameObject)
			{
				LIGHT_Control=!LIGHT_Control;
				AudioSource.PlayClipAtPoint(Click,Cameras.position);
				CarControllerV2.headLightsOn =LIGHT_Control;
			}	
		}
		
		if(CarChange.selectScreen==true)
		{
			GetComponent<Renderer>().enabled = false;
		}
		if(CarChange.selectScreen==false)
		{
			GetComponent<Renderer>().enabled = true;
		}
		
	}

}
