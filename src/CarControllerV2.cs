using UnityEngine;

/// <summary>
/// Drives the buggy from the Vertical and Horizontal axes and publishes its speed (km/h), its drift
/// angle (signed degrees between heading and travel) and the headlight state for other scripts.
/// </summary>
public class CarControllerV2 : MonoBehaviour 
{
	public	static float Speed;
	public	static float driftAngle;
	public	static bool headLightsOn;
	public	GameObject headLights;
	public	float power=20;
	public	float drag=0.5f;
	public	float turnSpeed=90;
	public	float grip=5;

	void Update () 
	{
		headLights.SetActive(headLightsOn);
		Vector3 velocity = rigidbody.velocity;
		if(CarChange.selectScreen==false)
		{
			rigidbody.AddForce(transform.forward * Input.GetAxis("Vertical") * power);
			transform.rotation = transform.rotation * Quaternion.AngleAxis(Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, Vector3.up);
		}
		rigidbody.AddForce(velocity * -drag);
		// The tyres' grip pulls the travel towards the heading a little each frame, so a fast turn slides.
		rigidbody.velocity = Vector3.Lerp(velocity, transform.forward * velocity.magnitude, grip * Time.deltaTime);
		Speed = velocity.magnitude * 3.6f;
		driftAngle = Vector3.SignedAngle(transform.forward, velocity, Vector3.up);
	}
}
