/*
 * Falling bomb: pushed downward once when created, then on entering any trigger it spawns its
 * explosion, deforms terrain it touched, and destroys itself.
 */
using UnityEngine;

public class Bomb: MonoBehaviour
{
	public GameObject explosion = null;
	public float additionalDownwardForce = 1000.0f;
		
	public void Awake() {
		rigidbody.AddForce(Vector3.down * additionalDownwardForce);
	}
	
	public void OnTriggerEnter(Collider other) {
		if (explosion)
			Instantiate(explosion, transform.position, transform.rotation);
		
		if (other.GetComponent<TerrainDeformer>() != null)
		{
			// The terrain is deformed around the bomb's centre with a fixed radius of 10.
			other.GetComponent<TerrainDeformer>().DestroyTerrain(transform.position, 10.0f);
		}
		Destroy(gameObject);
	}
}
