/*
 * Sends StartRace to the parent when the Player leaves this trigger, then disables itself so it
 * fires once.
 */
using UnityEngine;

public class StartPoint : MonoBehaviour {
	
	void Start () {
	
	}
	
	void OnTriggerExit (Collider other) {
		if (other.tag == "Player") {
			transform.parent.SendMessage("StartRace");
			gameObject.SetActive(false);
		}
	}
}
