using UnityEngine;

/// <summary>
/// Car select screen: every play scene starts on it; NEXT shows the buggy's next body, SELECT picks
/// it and play begins. selectScreen is read by the other scripts.
/// </summary>
public class CarChange : MonoBehaviour 
{
	public	static bool selectScreen;
	public	GameObject[] cars;
	public	GameObject NEXT;
	public	GameObject SELECT;
	private int current;
	private RaycastHit hit;

	void Start () 
	{
		selectScreen=true;
		for(int i=0; i<cars.Length; i++) cars[i].SetActive(i==current);
	}

	void Update () 
	{
		if(selectScreen==true && Input.GetMouseButtonUp(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
		{
			if(hit.collider.gameObject==NEXT)
			{
				cars[current].SetActive(false);
				current=(current+1)%cars.Length;
				cars[current].SetActive(true);
			}
			if(hit.collider.gameObject==SELECT)
			{
				selectScreen=false;
				NEXT.SetActive(false);
				SELECT.SetActive(false);
			}
		}
	}
}
