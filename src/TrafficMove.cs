using UnityEngine;
using System.Collections;
using SWS;

public class TrafficMove : MonoBehaviour {
	
	public float maxRange;
	private GameObject carMesh;
	private TrafficWheels wheels;
	
	private Transform player;
	private Transform myTrans;
	private float calcDist;
	private bezierMove sm;
	private float delay = 1.00f;
	private float maxRangeX2;
	
	private bool moving = true;
	
	
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		
		myTrans = transform;
		
		sm = GetComponent<bezierMove>();
		
		maxRangeX2 = maxRange * maxRange;
		
		carMesh = myTrans.GetChild(0).gameObject;
		wheels = carMesh.GetComponent<TrafficWheels>();
		
		calcDist = delay;
	}

	void Update () {
		calcDist -= Time.deltaTime;
		if (calcDist <= 0) {
			calcDist = delay;
			CalcDistance();
		}
	}
	
	private bool braked = false;
	private void CalcDistance () {
		
		if ((player.position - myTrans.position).sqrMagnitude < maxRangeX2) {
			if (moving && braked) return;
			sm.Resume();
			carMesh.SetActive(true);
			moving = true;
		}
		else {
			if (!moving) return;
			sm.Pause(600f);
			carMesh.SetActive(false);
			moving = false;
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "car") {
			bezierMove mpm = other.gameObject.GetComponent<bezierMove>();
			
			if (mpm != null) {
				if (!mpm.paused) {
					float speed = mpm.speed;
					sm.ChangeSpeed(speed - 0.25f);
					mpm.ChangeSpeed(speed + 0.25f);
				}
				else {
					braked = true;
					sm.Pause(600f);
					wheels.enabled = false;
				}
			}
		}
		else if (other.tag == "Player") {
			if (!braked) {
				braked = true;
				sm.Pause(600f);
				wheels.enabled = false;
			}
		}
	}
	
	void OnTriggerExit (Collider other) {
		if (other.tag == "car" || other.tag == "Player") {
			if (braked) {
				StartCoroutine("GoFurther");
			}
		}
	}
	
	void OnTriggerStay (Collider other) {
		
	}
	
	IEnumerator GoFurther () {
		yield return new WaitForSeconds(1.0f);
		
		braked = false;
		sm.Resume();
		wheels.enabled = true;
	}
}
