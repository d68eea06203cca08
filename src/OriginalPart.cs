/*
 * Shows the listed stock part objects while selected and hides them otherwise.
 */
using UnityEngine;

public class OriginalPart : MonoBehaviour {
	
	public Transform[] originalPart;
	
	private void OnBtnPart (bool selected) {
		foreach (Transform part in originalPart) {
			part.gameObject.SetActive(selected);
		}
	}
}
