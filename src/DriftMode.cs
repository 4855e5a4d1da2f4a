/*
 * Runs a timed drift challenge. Score rises while the car is drifting past the angle threshold
 * above speed 20. A countdown starting at 2:59 pauses during car selection. At zero it swaps in
 * the end window, shows current and best scores, and stores a higher best in PlayerPrefs.
 */
using UnityEngine;

public class DriftMode : MonoBehaviour {
	public GUIText score_gui;
	public GUIText time_gui;
	public int dirt_begun;
	public int CURRENT_SCORE;
	public static int TIME_OUT;
	public int BEST_SCORE;
	public int minute=2;
	public float second=59;
	public GUIText END_score_gui1;
	public GUIText END_score_gui2;
	public GameObject maincamera;
	public GameObject end_win;
	public GameObject MOBILE;
	public GameObject MOBILE2;
	public GameObject ok_button;
	public static int DRIFT_MODE=0;
	private RaycastHit hit;

	// Use this for initialization
	void Start () {
			DRIFT_MODE=1;
			BEST_SCORE=PlayerPrefs.GetInt("BEST_DRIFT");
			CURRENT_SCORE=0;
			TIME_OUT=0;
			score_gui.guiText.enabled=false;
			time_gui.guiText.enabled=false;
	}

	void OnGUI(){
	if(CarChange.selectScreen==false && TIME_OUT==0){
		score_gui.guiText.enabled=true;
		time_gui.guiText.enabled=true;
	}
		dirt_begun=0;
		if(CarControllerV2.driftAngle<-2 && CarControllerV2.Speed>20){
				dirt_begun=1;
			}
		if(CarControllerV2.driftAngle>2 && CarControllerV2.Speed>20){
			dirt_begun=1;
			}
		if(dirt_begun==1){
			// Integer Random.Range excludes its upper bound, so this always adds 1, once per OnGUI
			// call, which may run several times a frame.
			CURRENT_SCORE=CURRENT_SCORE+Random.Range(1,2);
			}
	}

	void Update () {
		if(Input.GetMouseButtonUp(0)){
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
			{
				// Only a click whose ray hits the OK button reloads scene 0.
				if(hit.collider.gameObject==ok_button){
						Application.LoadLevel(0);
				}
			}
		}
		// This repeats every frame after time-out; the texts are written before the best is
		// updated, so the end screen shows the previous best.
		if(TIME_OUT==1){
				MOBILE.SetActive(false);
				end_win.SetActive(true);
				MOBILE2.SetActive(false);
				END_score_gui1.guiText.enabled=true;
				END_score_gui2.guiText.enabled=true;
				END_score_gui1 = END_score_gui1.GetComponent<GUIText>();
				END_score_gui1.guiText.text="Current Score:"+CURRENT_SCORE;
				END_score_gui2 = END_score_gui2.GetComponent<GUIText>();
				END_score_gui2.guiText.text="Best Score:"+BEST_SCORE;
				if(CURRENT_SCORE>BEST_SCORE){
						BEST_SCORE=CURRENT_SCORE;
						PlayerPrefs.SetInt("BEST_DRIFT", BEST_SCORE);
					}
			
			}
		score_gui = score_gui.GetComponent<GUIText>();
		score_gui.guiText.text="Score:"+CURRENT_SCORE;
		time_gui = time_gui.GetComponent<GUIText>();
		time_gui.guiText.text="Time:"+minute+":"+((int)second).ToString("00");
	
		// Minute rollover, e.g. 2 minutes with 0.8 seconds left becomes 1 minute and 59 seconds.
		if(second<1 && minute>0){
				minute--;
				second=59;
			}
		 if(second>0 && CarChange.selectScreen==false ){
		second=second-Time.deltaTime;
		}
		
		// Time-out occurs once the last minute's seconds drop below 1.
		if(minute==0 && second<1){
				TIME_OUT=1;
			}
	}
}
