/*
 * When a level button is pressed, hides every other button tagged LevelButton and slides the
 * pressed one toward the local origin at speed units per second. On arrival it swaps the select
 * label for the loading label and loads the scene named by the button's Level component.
 */
using UnityEngine;

public class SelectLevelController : MonoBehaviour {
	
	public GameObject loadingLbl;
	public GameObject selectLevelLbl;
	
	private GameObject[] buttons;
	private Vector3 end = Vector3.zero;
	public float speed = 100f;
	private Vector3 start;
	private bool isMoving;
	private float startTime;
	private float journeyLength;
	private GameObject pressedButton;
	
	
	void Start () {
		buttons = GameObject.FindGameObjectsWithTag("LevelButton");
	}
	
	void Update () {
		if (isMoving) {
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			pressedButton.transform.localPosition = Vector3.Lerp(start, end, fracJourney);
			
			// Lerp clamps fractions above 1 to end, so the button arrives exactly: 200 units at
			// speed 100 takes 2 seconds.
			if (pressedButton.transform.localPosition == end) {
				isMoving = false;
				loadingLbl.SetActive(true);
				selectLevelLbl.SetActive(false);
				Application.LoadLevel(pressedButton.GetComponent<Level>().levelName);
			}
		}
	}
	
	void OnBtnLevelPressed(GameObject _pressedButton) {
		pressedButton = _pressedButton;
		
		foreach (GameObject button in buttons) if (pressedButton != button) button.SetActive(false);
		
		start = pressedButton.transform.localPosition;
		startTime = Time.time;
		journeyLength = Vector3.Distance(start, end);
		
		isMoving = true;
	}
}
