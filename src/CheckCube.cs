using UnityEngine;

/// <summary>
/// Sits on child 0 of a mission item. The player's car reports the item to the item's parent once,
/// until Restore.
/// </summary>
public class CheckCube : MonoBehaviour {
	private bool used;

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player" && !used) {
			used = true;
			renderer.enabled = false;
			GameObject item = transform.parent.gameObject;
			item.transform.parent.SendMessage("CheckCubeTriggered", item);
		}
	}

	public void Restore () {
		used = false;
	}
}
