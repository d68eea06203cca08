/*
 * Loads the CarDamage setting into the UI toggle, where 1 means on and a missing key means off. It
 * tracks toggle changes in memory, and on OK saves the setting and passes it to the GameController
 * on the MAIN object.
 */
using UnityEngine;

using UnityEngine.UI;

public class ToggleCarDamage : MonoBehaviour {
	
	private bool carDamage = true;
	private int carDamageInt;
	
	public GameObject toggleCarDamage;
	
	void Awake () {
		LoadSetting();
	}
	
	public void OnCarDamageToggle (bool damage) {
		carDamage = damage;
	}
	
	public void OnBtnOk () {
		SaveSetting();
		
		GameObject.FindGameObjectWithTag("MAIN").GetComponent<GameController>().SetCarDamage(carDamage);
	}
	
	private void LoadSetting () {
		carDamageInt = PlayerPrefs.GetInt("CarDamage", 0);
		carDamage = carDamageInt == 1;
		
		toggleCarDamage.GetComponent<Toggle>().isOn = carDamage;
	}
	
	private void SaveSetting () {
		carDamageInt = carDamage? 1 : 0;
		
		PlayerPrefs.SetInt("CarDamage", carDamageInt);
	}
}
