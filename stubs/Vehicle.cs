// Stand-in for the vehicle package: a driving controller that reads the throttle and steering axes,
// and the follow camera that the game switches between cars.
using UnityEngine;

public class Vehicle : MonoBehaviour {
	public bool readUserInput = true;
	public float maxSpeed = 20f;
	public float turnSpeed = 60f;

	void ReadUserInput (bool read) {
		readUserInput = read;
	}

	void FixedUpdate () {
		if (readUserInput) {
			transform.Rotate(0, Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, 0);
			rigidbody.velocity = transform.forward * Input.GetAxis("Vertical") * maxSpeed;
		}
	}
}

public class VehicleCamera : MonoBehaviour {
	public Transform target;
	public Vector3[] views;
	private int view;

	void Start () {
		if (!target) {
			target = GameObject.FindGameObjectWithTag("Player").transform;
		}
	}

	void SetTarget (Transform _target) {
		target = _target;
	}

	void SwitchTo (int _view) {
		view = _view;
	}

	void LateUpdate () {
		transform.position = target.position + target.rotation * views[view];
		transform.rotation = target.rotation;
	}
}
