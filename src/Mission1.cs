/*
 * Tracks a collection mission whose items are the children of this object. Awake finds the
 * controllers on the object tagged MAIN, and Start gathers the children and shows the count.
 * CheckCubeTriggered hides one item, advances the count and reports a win with the stored award
 * once the count reaches the child total.
 */
using UnityEngine;

public class Mission1 : MonoBehaviour {

	int moneyAward;
	GameObject[] artefacts;
	int curArtefact;
	GameController gameCtrl;
	GUIController guiCtrl;
	// Use this for initialization
	void Awake () {
		GameObject main = GameObject.FindGameObjectWithTag("MAIN");
		gameCtrl = main.GetComponent<GameController>();
		guiCtrl = main.GetComponent<GUIController>();
	}
	void Start () {
		int i = 0;
		artefacts = new GameObject[transform.childCount];
		foreach (Transform child in transform) {
			artefacts[i++]=child.gameObject;
		}
		guiCtrl.missionStatus[0].text = curArtefact+" /"+artefacts.Length;
	}

	void CheckCubeTriggered (GameObject artefact) {
		artefact.SetActive (false);
		guiCtrl.missionStatus[0].text = (++curArtefact)+" /"+artefacts.Length;
		// With no children the display starts at 0 /0, but this test first runs at a count of 1,
		// so no win is reported.
		if (curArtefact==artefacts.Length) {
			gameCtrl.PlayerWin(moneyAward.ToString());
		}
	}

	void MoneyAward (int _moneyAward) {
		moneyAward = _moneyAward;
	}

	public void OnBtnContinue (bool withReward) {
		if (withReward) {
			gameCtrl.AddMoney(moneyAward);
		}
		guiCtrl.missionGui[0].GetComponentInChildren<TranslatingPanel>().Show(false);
	}
}
