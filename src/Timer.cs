/*
 * Counts down while running and sends the time left, formatted as "00.00", to GUIController each
 * frame. At zero it stops, clamps the time to 0 and calls GameController.TimeIsOut once. Both
 * controllers come from the object tagged MAIN.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	
	private float timeLeft;
	private bool startTimer;
	
	private GameController gameCtrl;
	private GUIController guiCtrl;
	
	void Awake () {
		GameObject main = GameObject.FindGameObjectWithTag("MAIN");
		
		gameCtrl = main.GetComponent<GameController>();
		guiCtrl = main.GetComponent<GUIController>();
	}
	
	public void StartTimer () {
		startTimer = true;
	}
	
	public void StopTimer () {
		startTimer = false;
	}
	
	public void StartTimer (float time) {
		startTimer = true;
		timeLeft = time;
	}
	
	void Update () {
		if (startTimer) {
			timeLeft -= Time.deltaTime;
			
			if (timeLeft <= 0) {
				startTimer = false;
				timeLeft = 0;
				gameCtrl.TimeIsOut();
			}
			
			guiCtrl.ShowTimer(timeLeft.ToString("00.00"));
		}
	}
}
