/*
 * Spins both wheel transforms around wheelDirection at speed × 100 degrees per second, but only
 * while this renderer is visible to some camera, as tracked by Start and the visibility callbacks.
 */
using UnityEngine;

public class TrafficWheels : MonoBehaviour {
	
	public Transform forwardWheels;
	public Transform rearWheels;
	public Vector3 wheelDirection;
	public float speed;
	
	private bool rotate;
	
	
	void Start () {
		if (GetComponent<Renderer>().isVisible) rotate = true;
		else rotate = false;
	}
	
	void OnBecameVisible () {
		rotate = true;
	}
	
	void OnBecameInvisible () {
		rotate = false;
	}
	
	void Update () {
		if (rotate) {
			forwardWheels.Rotate(wheelDirection, Time.deltaTime * speed * 100);
			rearWheels.Rotate(wheelDirection, Time.deltaTime * speed * 100);
		}
	}
}
