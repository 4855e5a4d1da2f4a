/*
 * Drops copies of shell at irregular intervals from random points inside a width-by-depth
 * rectangle centred on this object, keeping its rotation.
 */
using UnityEngine;

public class Bombardment : MonoBehaviour
{
	public GameObject shell = null;
    public float rate = 0.5f;
	public float width;
	public float depth;
	
    private float nextLaunch = 0;
	
    void Update()
    {
        if (Time.time > nextLaunch)
        {
            // The gap is rate plus 0 to 1.25 seconds, so the default rate of 0.5 gives launches
            // every 0.5 to 1.75 seconds.
            nextLaunch = Time.time + rate + UnityEngine.Random.Range(0f, 1.25f);
			FireShell();
        }
    }
	
	void FireShell() {
		float x = UnityEngine.Random.Range(-width/2, width/2);
		float z = UnityEngine.Random.Range(-depth/2, depth/2);
		Instantiate(shell, transform.position + Vector3.right * x + Vector3.forward * z, transform.rotation);
	}
}
