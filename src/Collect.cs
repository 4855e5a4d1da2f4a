/*
 * A pickup that, while the first camera view is active, counts itself as found once the buggy
 * comes within 3 units, then plays a click and removes itself.
 */
using UnityEngine;

public class Collect : MonoBehaviour 
{
    public AudioClip Click;
    public Transform BOX;
    public Transform Buggy;

    void Start () 
    {
    }
	
	void Update () 
    {
        if (gameObject && SmenaKamera.VIEW == 1)
        {
            float dist = Vector3.Distance(Buggy.position, transform.position);
            if(dist < 3)
            {
                TEXTS.FINDS = TEXTS.FINDS +1;

                AudioSource.PlayClipAtPoint(Click, Camera.main.transform.position);
                Destroy(gameObject);
            }
        }
    }
}
