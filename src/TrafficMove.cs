/*
 * Moves a traffic car along a bezierMove path and manages it by distance and contact. Once a
 * second, out of range of the player it pauses the mover and hides the mesh child; in range it
 * resumes and shows it. Touching the player or a paused car brakes it; touching a moving car slows
 * this one and speeds the other by 0.25. Leaving the contact releases the brake a second later.
 */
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
	private bezierMove mover;
	private float delay = 1.00f;
	private float maxRangeSqr;
	
	private bool moving = true;
	
	
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		
		myTrans = transform;
		
		mover = GetComponent<bezierMove>();
		
		// Squaring once lets the check skip a square root: maxRange 50 compares against 2500.
		maxRangeSqr = maxRange * maxRange;
		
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
		
		if ((player.position - myTrans.position).sqrMagnitude < maxRangeSqr) {
			// When moving and braked are both set, the pause stays in place until GoFurther, the
			// only place braked is cleared, lifts it.
			if (moving && braked) return;
			mover.Resume();
			carMesh.SetActive(true);
			moving = true;
		}
		else {
			if (!moving) return;
			mover.Pause(600f);
			carMesh.SetActive(false);
			moving = false;
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "car") {
			bezierMove otherMover = other.gameObject.GetComponent<bezierMove>();
			
			if (otherMover != null) {
				if (!otherMover.paused) {
					float speed = otherMover.speed;
					mover.ChangeSpeed(speed - 0.25f);
					otherMover.ChangeSpeed(speed + 0.25f);
				}
				else {
					braked = true;
					mover.Pause(600f);
					wheels.enabled = false;
				}
			}
		}
		else if (other.tag == "Player") {
			if (!braked) {
				braked = true;
				mover.Pause(600f);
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
		mover.Resume();
		wheels.enabled = true;
	}
}
