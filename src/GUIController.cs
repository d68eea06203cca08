/*
 * Drives the in-mission UI: other components push strings into it (speed, timer, money, briefing,
 * reward) and switch its panels on and off. It reads the Text components it needs once, in Awake.
 * GameController reads its public panel fields directly and calls ShowAnything to decide whether
 * Escape may pause. GameController also calls Pause so the pause panel and pause button swap
 * together. PlayerMoney finds it on the same object and sends balance changes through the
 * ShowMoney overloads; the coloured overload flashes the text through a coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GUIController : MonoBehaviour {
	public Transform canvas;
	public GameObject controlGUI1;
	public GameObject controlGUI2;
	public GameObject controlGUI3;
	public GameObject selectControl;
	public GameObject pauseGUI;
	public GameObject timer;
	public GameObject money;
	public GameObject speed;
	public GameObject briefing;
	public GameObject resetBtn;
	public GameObject btnPause;
	public GameObject pauseGui;
	public GameObject winGui;
	public GameObject loseGui;
	public GameObject rewardAmount;
	public GameObject panelTimer;
	public GameObject[] panelCarButtons;
	public GameObject loadingGui;
	public Transform briefPic;
	public Transform briefTxt;
	public GameObject[] missionGui;
	public Text[] missionStatus;
	private Text moneyTxtUi;
	private Text timerTxtUi;
	public GameObject floatingMessages;
	public GameObject expandingMessages;
	private Text moneyTxt;
	private Text timerTxt;
	private Text speedTxt;
	private GameObject controlGUICurrent;
	/// <summary>
	/// The colour the money text had in Awake. ChangeColor always returns the text to this value,
	/// not to whatever colour it had before the flash.
	/// </summary>
	private Color moneyColor;
	
	/// <summary>
	/// The money, timer and speed objects must each have a Text at their root. The Show methods use
	/// these cached references, so Awake must run before any of them.
	/// </summary>
	private void Awake() {
		moneyTxt = money.GetComponent<Text>();
		moneyColor = moneyTxt.color;
		timerTxt = timer.GetComponent<Text>();
		speedTxt = speed.GetComponent<Text>();
	}
	
	public void Pause(bool pause) {
		// The pause button and the pause panel are always in opposite states: pausing hides the
		// button and shows the panel.
		btnPause.SetActive(!pause);
		pauseGUI.SetActive(pause);
	}

	public void ShowFloatingMessage(string msg) {
		// A new copy of the message prefab is made on every call. It is parented with
		// worldPositionStays false, so it keeps the prefab's own anchored layout under the canvas
		// instead of sitting at the world origin. Its root must have a Text.
		GameObject obj = (GameObject)Instantiate(floatingMessages, Vector3.zero, Quaternion.identity);
		obj.transform.SetParent(canvas, false);
		obj.GetComponent<Text>().text = msg;
	}
	public void ShowExpandingMessage(string msg) {
		GameObject obj = (GameObject)Instantiate(expandingMessages, Vector3.zero, Quaternion.identity);
		obj.transform.SetParent(canvas, false);
		obj.GetComponent<Text>().text = msg;
	}

	public void ShowSpeed(string message) {
		speedTxt.text = message;
	}
	public void ShowTimer(string message) {
		timerTxt.text = message;
	}

	public void ShowMoney(string message) {
		moneyTxt.text = message;
	}

	public void ShowMoney(string message, Color clr) {
		moneyTxt.text = message;
		// The coroutine is started by name, which allows the single Color argument. Each call runs
		// its own coroutine, so each one restores the saved colour one second after it began.
		StartCoroutine("ChangeColor", clr);
	}
	/// <summary>
	/// Restores the text's own colour, taken in Awake, after one second of scaled time, so the flash
	/// lasts longer while the game is paused.
	/// </summary>
	private IEnumerator ChangeColor(Color clr) {
		moneyTxt.color = clr;
		yield return new WaitForSeconds(1.0f);
		moneyTxt.color = moneyColor;
	}

	public void ShowBrief(Sprite brief, string text) {
		// This activates the picture's parent, so the picture and the text are expected to share
		// one briefing panel.
		briefPic.parent.gameObject.SetActive(true);
		briefPic.GetComponent<Image>().sprite = brief;
		briefTxt.GetComponent<Text>().text = text;
	}

	public void ShowWinGui(string awardStr) {
		winGui.SetActive(true);
		// A "+" is put in front, so an award of "500" reads "+500".
		rewardAmount.GetComponent<Text>().text = "+" + awardStr;
	}
	
	/// <summary>
	/// Types 0, 1 and 2 activate the matching control panel, store it in controlGUICurrent and hide
	/// the selector. Type -1 shows the selector. Any other value changes nothing.
	/// </summary>
	private void SetControlType(int type) {
		switch (type) {
			case 0: controlGUICurrent = controlGUI1;
				controlGUICurrent.SetActive(true);
				selectControl.SetActive(false);
				break;
			case 1: controlGUICurrent = controlGUI2;
				controlGUICurrent.SetActive(true);
				selectControl.SetActive(false);
				break;
			case 2: controlGUICurrent = controlGUI3;
				controlGUICurrent.SetActive(true);
				selectControl.SetActive(false);
				break;
			case -1: selectControl.SetActive(true);
				break;
		}
	}

	/// <summary>
	/// Returns true while a blocking panel is open: the control selector, the briefing, the win
	/// panel or the lose panel.
	/// </summary>
	public bool ShowAnything() {
		if (selectControl.activeSelf || briefing.activeSelf || winGui.activeSelf || loseGui.activeSelf) {
			return true;
		} else {
			return false;
		}
	}

	public void ShowCarButtons(bool show) {
		foreach (GameObject obj in panelCarButtons) {
			obj.SetActive(show);
		}
	}
}
