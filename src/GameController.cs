/*
 * Runs a mission scene. In Awake it activates the car chosen in the garage at the start point.
 * Each frame it toggles pause on Escape and refreshes the speedometer and reset button through
 * GUIController. Timer and money calls are passed on to the Timer and PlayerMoney on the same
 * object. PlayerWin and PlayerLose stop the timer, freeze time and show the end panels.
 * Time.timeScale and the audio pause are global state set by PauseTime and UnpauseTime, so every
 * scene change here first restores normal time.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
    public string loadingScene = "loading";
    public string menuScene = "menu2";
	public Transform startPoint;
	public GameObject[] cars;
	public GameObject navigator;
	public GameObject mission4;
	private GUIController guiCtrl;
	private bool isPause;
	private Timer timer;
	private PlayerMoney money;
	private GameObject curCar;
	private Rigidbody curCarRigidbody;
	private Transform curCarTransform;
	private int showSpeedCounter;

	private void Awake() {
        LoadCar();
        guiCtrl = GetComponent<GUIController>();
        timer = GetComponent<Timer>();
        money = GetComponent<PlayerMoney>();
    }

    private void Start() {
        UnpauseTime();
    }

    public void PlayerWin(string moneyAward) {
        timer.StopTimer();
        PauseTime();
        // Marks this scene complete under "<scene name>Complete". Level reads the same key to
        // unlock the levels that name this scene as their opening level.
        PlayerPrefs.SetInt(Application.loadedLevelName + "Complete", 1);
        navigator.SetActive(false);
        guiCtrl.ShowWinGui(moneyAward);
        if(AdsManager.Instance) {
            AdsManager.Instance.ShowAds(Location.MissionEnd);
        }
    }

    public void PlayerLose() {
        timer.StopTimer();
        PauseTime();
        navigator.SetActive(false);
        guiCtrl.loseGui.SetActive(true);
        if(AdsManager.Instance) {
            AdsManager.Instance.ShowAds(Location.MissionEnd);
        }
    }

    private void Update() {
        // Escape is ignored while a selector, briefing, win or lose panel is open, so the end
        // panels cannot be paused over.
        if(Input.GetKeyDown(KeyCode.Escape) && !guiCtrl.ShowAnything()) {
            SetPause();
        }

        // The speed display stops updating while the mission4 object is active.
        if(!mission4.activeSelf) {
            CalcSpeed();
        }
    }

    private void LoadCar() {
        // The index saved by the garage selects from this cars array, so both scenes must list the
        // cars in the same order. Index 0 is used when nothing has been saved.
        int index = PlayerPrefs.GetInt("SelectedCarIndex", 0);
        foreach(GameObject car in cars) {
            car.SetActive(false);
        }

        curCar = cars[index];
        curCar.SetActive(true);
        curCarRigidbody = curCar.GetComponent<Rigidbody>();
        curCarTransform = curCar.transform;
        curCarTransform.position = startPoint.position;
        curCarTransform.rotation = startPoint.rotation;
    }

    public void StartTimer(float time) {
        timer.StartTimer(time);
    }

    public void StopTimer() {
        timer.StopTimer();
    }

    public void AddMoney(int _money) {
        money.AddMoney(_money, false);
    }

    public void TimeIsOut() {
        GameObject obj = null;
        try {
            // FindObjectOfType returns null when no MissionsController exists, and reading
            // .gameObject then throws. The catch leaves obj null, so no message is sent.
            obj = FindObjectOfType<MissionsController>().gameObject;
        } catch {
        }
        if(obj) {
            obj.SendMessage("TimeIsOut");
        }
    }

    public void OnBtnRestart() {
        // Time must be unfrozen before reloading, because Time.timeScale and the audio pause are
        // global and would carry over into the new scene.
        UnpauseTime();
        guiCtrl.loadingGui.SetActive(true);
        if(AdsManager.Instance) {
            AdsManager.Instance.ShowAds(Location.Preview);
        }
        Application.LoadLevel(Application.loadedLevel);
    }

    public void OnBtnMenu() {
		UnpauseTime();
        Application.LoadLevel(menuScene);
	}

    public void SetPause() {
        isPause = !isPause;
        guiCtrl.Pause(isPause);
        if(isPause) {
            PauseTime();
		} else {
			UnpauseTime();
		}
	}

    public void PauseTime() {
        // A tiny scale instead of zero makes scaled time all but stop: a one-second WaitForSeconds
        // would take about a billion real seconds.
        Time.timeScale = 0.000000001f;
        AudioListener.pause = true;
    }

    public void UnpauseTime() {
        Time.timeScale = 1;
        AudioListener.pause = false;
    }

    public void ResetCar() {
        // Lifts the car one unit and keeps only its heading, which puts a flipped car back upright.
        curCarTransform.position += Vector3.up;
		float rot = curCarTransform.eulerAngles.y;
		curCarTransform.rotation = Quaternion.identity;
		curCarTransform.Rotate(0, rot, 0);
	}

	private void CalcSpeed() {
		// The display refreshes on every sixth frame: the counter climbs from 1 to 6 and resets
		// once it passes 5.
		if(++showSpeedCounter > 5) {
			showSpeedCounter = 0;
			// Only the velocity components along the car's forward and right axes are kept, so
			// vertical motion such as falling is ignored.
			Vector2 vel = new Vector2(Vector3.Dot(curCarRigidbody.velocity, curCarTransform.forward), Vector3.Dot(curCarRigidbody.velocity, curCarTransform.right));
			// Metres per second times 3.6 gives km/h. For example, 10 m/s forward and 0 sideways
			// shows "36".
			float speed = vel.magnitude * 3.6f;
			guiCtrl.ShowSpeed(speed.ToString("0."));
            // The reset button is shown below 1 km/h and hidden at or above it.
            if(speed < 1) {
                guiCtrl.resetBtn.SetActive(true);
            } else {
                guiCtrl.resetBtn.SetActive(false);
            }
		}
	}

    public void SetCarDamage(bool damage) {
        if(damage) {
            // The current car must have a DamageParts component.
            curCar.GetComponent<DamageParts>().SetDamageParts();
		} else {
			curCar.GetComponent<DamageParts>().SetNoDamageParts();
		}
	}

    public GameObject GetPlayerCar() {
        return curCar;
    }
}
