/*
 * Orbits a camera around a target at a set distance, spinning on its own until a touch takes over.
 * A single moving touch changes the yaw and pitch. A two-finger pinch changes the distance. Either
 * one pauses the automatic spin for five seconds. Each frame, the angles and distance are turned
 * into the camera's rotation and position.
 */
using UnityEngine;

public class MouseOrbitImproved : MonoBehaviour {
    public bool useTouch;
    public Transform target;
    public float distance = 1.5f;
	public int cameraSpeed = 5;
	public float xSpeed = 175f;
	public float ySpeed = 75f;
	public int yMinLimit = 10;
	public int yMaxLimit = 80;
	public float pinchSpeed;
	public float minDistance = 0.5f;
	public float maxDistance = 1.5f;

	private float lastDist;
	private float curDist;
	public int yStart;
	private float x;
	private float y;
	private Touch touch;
	private bool isManualRotate;
	private float delay = 5f;
	private float startTime;
	private float endTime;

	// Use this for initialization
	void Start () {
        Vector3 angles = transform.eulerAngles;
		// Starts from the current orientation: the yaw comes from the Y angle and the pitch from
		// the X angle.
		x = angles.y;
		y = angles.x;
		
		if(rigidbody) {
			rigidbody.freezeRotation = true;
		}
	}
	
	// Update is called once per frame
	void Update() {
		if(target && camera) {
			if(!isManualRotate) {
				// The automatic spin adds xSpeed × 0.002 degrees per frame, which is 0.35 with the
				// default 175, so its speed depends on the frame rate.
				x += xSpeed * 0.002f;
			} else {
				// ManualRotate set startTime to the time of the touch and endTime to five seconds
				// later. Adding each frame's delta moves startTime forward until it passes
				// endTime, so a touch at 12 s resumes the spin at about 17 s.
				startTime += Time.deltaTime;
				if(startTime > endTime) {
					isManualRotate = false;
				}
			}

			if(Input.touchCount == 1) {
				if(Input.GetTouch(0).phase == TouchPhase.Moved && useTouch) { // Вращение
					touch = Input.GetTouch(0);
					x += touch.deltaPosition.x * xSpeed * 0.02f;
					y -= touch.deltaPosition.y * ySpeed * 0.02f;
					ManualRotate();
                }
			}

			if(Input.touchCount > 1) {
				if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved) {
					if(useTouch) { // зум
						Touch t1 = Input.GetTouch(0);
						Touch t2 = Input.GetTouch(1);
						curDist = Vector2.Distance(t1.position, t2.position);
						// Compared with the fingers' distance one frame before, so each pinch starts afresh.
						lastDist = Vector2.Distance(t1.position - t1.deltaPosition, t2.position - t2.deltaPosition);
						if(curDist > lastDist) {
							// Spreading the fingers increases the distance and closing them
							// decreases it. The change is the gap between the two fingers'
							// movements times pinchSpeed/10, and the result is then clamped to
							// 0.5–1.5 by default.
							distance += Vector2.Distance(t1.deltaPosition, t2.deltaPosition) * pinchSpeed / 10;
						} else {
							distance -= Vector2.Distance(t1.deltaPosition, t2.deltaPosition) * pinchSpeed / 10;
						}
						distance = Mathf.Clamp(distance, minDistance, maxDistance);
						lastDist = curDist;
						ManualRotate();
					}
				}
			}
			
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			// The camera sits distance units behind the target along its own view direction, so it
			// always faces the target.
			Vector3 position = (rotation * new Vector3(0.0f, 0.0f, -distance)) + target.position;
			
			transform.rotation = rotation;
			transform.position = position;
		}
	}

	private void ManualRotate() {
		isManualRotate = true;
		startTime = Time.timeSinceLevelLoad;
		endTime = Time.timeSinceLevelLoad + delay;
	}
	
	private static float ClampAngle(float angle, float min, float max) {
		// Wraps the angle once by 360 before clamping, so a pitch of 370 becomes 10. With the
		// default limits, the result stays within 10–80.
		if(angle < -360F) {
			angle += 360F;
		}
		if(angle > 360F) {
			angle -= 360F;
		}
		return Mathf.Clamp(angle, min, max);
	}
}
