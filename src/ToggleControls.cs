/*
 * Restores the saved control type into the matching toggle: 0 G-sensor, 1 arrows, 2 wheel. A
 * missing key or a value outside 0 to 2 falls back to 0. Each selection is saved at once, and OK
 * sends SetControlType to the MAIN object without requiring a receiver.
 */
using UnityEngine;

using UnityEngine.UI;

public class ToggleControls : MonoBehaviour {
	
	public GameObject toggleGSensor;
	public GameObject toggleArrows;
	public GameObject toggleWheel;
	
	private int controlType;
	private bool isInit;
	
	void Awake () {
		
		if (PlayerPrefs.HasKey("ControlType")) {
			controlType = PlayerPrefs.GetInt("ControlType");
		}
		
		if (controlType > 2 || controlType < 0) {
			controlType = 0;
		}
		
		switch (controlType) {
			case 0:
				toggleGSensor.GetComponent<Toggle>().isOn = true;
				break;
			case 1:
				toggleArrows.GetComponent<Toggle>().isOn = true;
				break;
			case 2:
				toggleWheel.GetComponent<Toggle>().isOn = true;
				break;
		}
		
		// Set last, so OnSelectControls ignores any call that arrives before the saved state has
		// been restored.
		isInit = true;
	}
	
	public void OnSelectControls (int type) {
		if (isInit) {
			if (type > 2 || type < 0) {
				type = 0;
			}
			
			PlayerPrefs.SetInt("ControlType", type);
			
			controlType = type;
		}
	}
	
	public void OnBtnOkSelectedControls () {
		GameObject main = GameObject.FindGameObjectWithTag("MAIN");
		main.SendMessage("SetControlType", controlType, SendMessageOptions.DontRequireReceiver);		
	}
}
