// Stand-in for the waypoint mover of the SWS package: moves its object along its waypoints at speed.
using UnityEngine;

namespace SWS {
	public class bezierMove : MonoBehaviour {
		public Transform[] waypoints;
		public float speed = 5;
		public bool paused;
		private int next;

		void Update () {
			if (paused || waypoints.Length == 0) {
				return;
			}
			Vector3 target = waypoints[next].position;
			if (target != transform.position) {
				transform.rotation = Quaternion.LookRotation(target - transform.position);
			}
			// This stub moves in straight lines from waypoint to waypoint, unlike the SWS
			// bezierMove, which follows a curved bezier path.
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
			if (transform.position == target) {
				next = (next + 1) % waypoints.Length;
			}
		}

		public void Pause (float seconds) {
			paused = true;
			CancelInvoke("Resume");
			Invoke("Resume", seconds);
		}

		public void Resume () {
			CancelInvoke("Resume");
			paused = false;
		}

		public void ChangeSpeed (float value) {
			speed = value;
		}
	}
}
