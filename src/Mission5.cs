/*
 * Runs an escort route. The navigator leads first to a take point, then through the checkpoints
 * array one at a time, then to a delivery point that reports a win. curCheckpoint indexes the
 * single checkpoint currently shown. Each stage hides the object just reached before showing and
 * targeting the next one.
 */
using UnityEngine;

public class Mission5 : MonoBehaviour
{
    int moneyAward;
    public GameObject takePoint;
    public GameObject deliveryPoint;
    public GameObject[] checkpoints;

    GameController gameCtrl;
    GUIController guiCtrl;
    int curCheckpoint;

    void Awake()
    {
        GameObject main = GameObject.FindGameObjectWithTag("MAIN");
        gameCtrl = main.GetComponent<GameController>();
        guiCtrl = main.GetComponent<GUIController>();
    }
    void Start()
    {
        takePoint.SetActive(true);
        deliveryPoint.SetActive(false);

        // All route checkpoints start hidden; they are revealed one by one as curCheckpoint
        // advances.
        foreach (GameObject go in checkpoints)
            go.SetActive(false);

        gameCtrl.navigator.SetActive(true);
        gameCtrl.navigator.GetComponent<Navigator>().SetTarget(takePoint);
        guiCtrl.missionStatus[4].text = "Meet Your Girlfriend";
    }

    void CheckCubeTriggered(GameObject go)
    {
        if (go.tag == "DeliveryPoint")
        {
            guiCtrl.missionStatus[4].text = string.Empty;
            gameCtrl.PlayerWin(moneyAward.ToString());
        }
        else if (go.tag == "TakePoint")
        {
            takePoint.SetActive(false);
            checkpoints[curCheckpoint].SetActive(true);
            GameObject car = gameCtrl.GetPlayerCar();
            // The player car is stopped at pickup but not made kinematic, so driving can continue
            // right away.
            car.GetComponent<Rigidbody>().velocity = Vector3.zero;
            car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            gameCtrl.navigator.SetActive(true);
            gameCtrl.navigator.GetComponent<Navigator>().SetTarget(checkpoints[curCheckpoint]);
            guiCtrl.missionStatus[4].text = "drive girlfriend in the city";
           
        }
        else if (go.tag == "Checkpoint")
        {
            go.SetActive(false);
            curCheckpoint++;
            // With three checkpoints, the third hit makes curCheckpoint 3, equal to the length.
            // The delivery point then appears instead of the code indexing past the array.
            if (curCheckpoint == checkpoints.Length)
            {
                guiCtrl.missionStatus[4].text = "bring girlfriend to home";
                deliveryPoint.SetActive(true);
                gameCtrl.navigator.GetComponent<Navigator>().SetTarget(deliveryPoint);
              
            }
            else
            {
                checkpoints[curCheckpoint].SetActive(true);
                gameCtrl.navigator.GetComponent<Navigator>().SetTarget(checkpoints[curCheckpoint]);

            }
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
    }
}
