/*
 * Runs the city missions through a 1-based mission number, curLevel. A mission point's CheckCube
 * reports here, and the brief then shows with time paused. OK starts that mission and hides every
 * mission point. Continue after a win or a loss resumes time, tells the mission, brings the points
 * back and hides the finished mission 1.2 seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MissionDef2
{
    [SerializeField]
    public int missionNum;
    [SerializeField]
    public GameObject missionPoint;
    [SerializeField]
    public Sprite missionBrief;
    [SerializeField]
    public string missionDef;
    [SerializeField]
    public GameObject missionObject;
    [SerializeField]
    public int moneyAward;
}

public class MissionsController : MonoBehaviour
{

    public MissionDef2[] mission;

    int curLevel;
    GameController gameCtrl;
    GUIController guiCtrl;

    void Awake()
    {
       // Needs an object tagged MAIN that carries both controllers, as the city scene provides.
       GameObject main = GameObject.FindGameObjectWithTag("MAIN");
        gameCtrl = main.GetComponent<GameController>();
        guiCtrl = main.GetComponent<GUIController>();
    }
    void CheckCubeTriggered(GameObject missionPoint)
    {
        for (int i = 0; i < mission.Length; i++)
        {
            // Points are matched by object; mission number 1 then means index 0 in every lookup
            // below.
            if (mission[i].missionPoint == missionPoint)
            {
                curLevel = mission[i].missionNum;
                break;
            }
        }
        ShowBrief();
    }

    void ShowBrief()
    {

        gameCtrl.PauseTime();
        guiCtrl.ShowBrief(mission[curLevel - 1].missionBrief, mission[curLevel - 1].missionDef);
    }

    public void OnBtnBriefOk()
    {


        gameCtrl.UnpauseTime();
        guiCtrl.missionGui[curLevel - 1].SetActive(true);
        mission[curLevel - 1].missionObject.SetActive(true);
        mission[curLevel - 1].missionObject.SendMessage("MoneyAward", mission[curLevel - 1].moneyAward, SendMessageOptions.DontRequireReceiver);
        // With every point hidden, no other brief can start until Continue shows them again.
        for (int i = 0; i < mission.Length; i++)
            mission[i].missionPoint.SetActive(false);
    }

    public void OnBtnBriefCancel()
    {
        gameCtrl.UnpauseTime();
    }

    public void OnBtnContinueMissionComplete(bool withReward)
    {
        gameCtrl.UnpauseTime();
        StartCoroutine("DisableMissionObjects");
        mission[curLevel - 1].missionObject.SendMessage("OnBtnContinue", withReward, SendMessageOptions.DontRequireReceiver);
        for (int i = 0; i < mission.Length; i++)
            mission[i].missionPoint.SetActive(true);

        // An ad shows only if an AdsManager instance exists.
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowAds(Location.MissionEnd);
        }
    }

    IEnumerator DisableMissionObjects()
    {
        // The finished mission, taken now: another may start within the wait.
        int level = curLevel;
        yield return new WaitForSeconds(1.2f);
        guiCtrl.missionGui[level - 1].SetActive(false);
        mission[level - 1].missionObject.SetActive(false);
    }

    void TimeIsOut()
    {
        // Passes the time-out on to the current mission's object; objects without a handler ignore
        // it.
        mission[curLevel - 1].missionObject.SendMessage("TimeIsOut", SendMessageOptions.DontRequireReceiver);
    }
}
