/*
 * Runs a timed checkpoint race. Each time the component is enabled, it reactivates its child
 * checkpoints and counts the ones tagged "Checkpoint". It also resets the progress readout, moves
 * the player car to the start point and shows the timer panel. CheckCubeTriggered advances the
 * count and reports a win once the count reaches the total, unless TimeIsOut has already set
 * missionLosed. OnBtnContinue then pays the stored award or reopens the mission icon, and hides
 * the panels.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mission2 : MonoBehaviour
{

   
    List<GameObject> checkpoints = new List<GameObject>();
    public GameObject missionIcon;
    public Transform startPoint;

    public float timeToWin;

    int moneyAward;
    int curCheckpoint;
    GameController gameCtrl;
    GUIController guiCtrl;
    bool missionLosed;

    void Awake()
    {
         GameObject main = GameObject.FindGameObjectWithTag("MAIN");
        gameCtrl = main.GetComponent<GameController>();
        guiCtrl = main.GetComponent<GUIController>();
    }
    void OnEnable()
    {
        this.Init();
    }

    /// <summary>
    /// Order matters here. The restore resets curCheckpoint before the list is rebuilt, and
    /// RefreshStatus needs the new count, so the readout starts at 0 of the fresh total.
    /// </summary>
    void Init()
    {
        this.RestoreCheckpoints();
        this.GatheringCheckpoints();
        this.RefreshStatus();
        this.PositioningCar();
        guiCtrl.panelTimer.GetComponent<TranslatingPanel>().Show(true);
        guiCtrl.ShowTimer(timeToWin.ToString("00.00"));
    }

    void RestoreCheckpoints()
    {
        // Every direct child is reactivated, not only the tagged checkpoints. The first grandchild
        // of each is made visible again and restored.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);

            if (child.childCount > 0)
            {
                child.GetChild(0).GetComponent<Renderer>().enabled = true;
                child.GetChild(0).GetComponent<CheckCube>().Restore();
            }
        }
        curCheckpoint = 0;
        missionLosed = false;
    }

    void GatheringCheckpoints()
    {
        checkpoints.Clear();
        foreach (Transform child in transform)
            if (child.gameObject.tag == "Checkpoint")
                checkpoints.Add(child.gameObject);

    }

    void PositioningCar()
    {
        GameObject car = gameCtrl.GetPlayerCar();
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        car.transform.position = startPoint.position;
        car.transform.rotation = startPoint.rotation;
    }

    void RefreshStatus()
    {
        // With 2 of 5 checkpoints passed, the status text reads "2 /5".
        guiCtrl.missionStatus[1].text = curCheckpoint.ToString() + " /" + checkpoints.Count;
    }

    void CheckCubeTriggered(GameObject checkpoint)
    {
        checkpoint.SetActive(false);
        curCheckpoint++;
        RefreshStatus();

        // The count must equal the list size exactly, so with 5 checkpoints the fifth hit decides
        // the race. If time ran out first, missionLosed suppresses the win.
        if (curCheckpoint == checkpoints.Count)
        {
            if (!missionLosed)
                gameCtrl.PlayerWin(moneyAward.ToString());
        }
    }

    void MoneyAward(int _moneyAward)
    {
        moneyAward = _moneyAward;
    }

    public void OnBtnContinue(bool withReward)
    {
        if (withReward)
        {
            gameCtrl.AddMoney(moneyAward);

        }
        else
        {
            // Without the reward, the mission icon is shown again and its trigger restored, so the
            // mission can be started again.
            missionIcon.SetActive(true);
            missionIcon.GetComponentInChildren<CheckCube>().Restore();
        }


        guiCtrl.missionGui[1].GetComponentInChildren<TranslatingPanel>().Show(false);
        guiCtrl.panelTimer.GetComponent<TranslatingPanel>().Show(false);
    }

    void StartRace()
    {
        gameCtrl.StartTimer(timeToWin);
    }

    void TimeIsOut()
    {
        missionLosed = true;
        gameCtrl.PlayerLose();
    }
}
