/*
 * Adjusts ride height when this part is selected. In the garage, the wheels go to their recorded
 * height plus wheelDeltaPosY, and the car three levels up drops by the delta plus half its
 * absolute value. Elsewhere, each listed car part moves down by the delta.
 */
using UnityEngine;

public class LengthSetting : MonoBehaviour {

	public float wheelDeltaPosY;
	public Transform[] wheels;
	private float carPosY;
	private float wheelPosY;
	
	public Transform car;
	public bool isGarage;
	
	public Transform[] carParts;
	
	void Awake () {
		car = transform.parent.parent.parent;
		
		if (wheels.Length > 0) {
			wheelPosY = wheels[0].localPosition.y;
		}
		carPosY = car.localPosition.y;
	}
	
	private void OnBtnPart (bool selected) {
		if (isGarage) {
			if (selected) {
				foreach (Transform wheel in wheels) {
					wheel.localPosition = new Vector3(wheel.localPosition.x, wheelPosY + wheelDeltaPosY, wheel.localPosition.z);
				}
				
				float deltaPosY = Mathf.Abs(wheelDeltaPosY * 0.50f);
				
				// With delta 0.2 and a start height of 1.0, the car goes to 1.0 - 0.2 - 0.1 = 0.7,
				// measured from the Awake values.
				car.localPosition = new Vector3(car.localPosition.x, carPosY - wheelDeltaPosY - deltaPosY, car.localPosition.z);
			}
		}
		else {
			if (selected && carParts.Length > 0) {
				foreach (Transform carPart in carParts) {
					Vector3 carPartPos = carPart.localPosition;
					carPartPos.y = carPartPos.y - wheelDeltaPosY;
					carPart.localPosition = carPartPos;
				}
			}
		}
	}
}
