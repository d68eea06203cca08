/*
 * Runs a timed car delivery. On enable, the car to deliver is parked at the start point with its
 * input off, the take point is shown and the delivery point hidden. Reaching the take point hands
 * control and the camera to that car and freezes the player car. It also opens the container,
 * points the navigator at the delivery point and starts the timer. Reaching the delivery point
 * wins unless TimeIsOut set missionLosed first. OnBtnContinue returns control, camera and GUI to
 * the player car.
 */
using UnityEngine;

public class Mission4 : MonoBehaviour {

    public GameObject missionIcon;
    int moneyAward;
    public Transform startPoint;
    public GameObject carToDelivery;
    public GameObject takePoint;
    public GameObject deliveryPoint;
    public GameObject closedContainer;
    GameController gameCtrl;
    GUIController guiCtrl;
    bool missionLosed;

    public float timeToWin = 60f;
       
    void Awake()
    {
       GameObject main = GameObject.FindGameObjectWithTag("MAIN");
       gameCtrl = main.GetComponent<GameController>();
       guiCtrl = main.GetComponent<GUIController>();
    }
    void OnEnable()
    {
        carToDelivery.SetActive(true);
        takePoint.SetActive(true);
        deliveryPoint.SetActive(false);
        guiCtrl.missionStatus[3].text = "Find Priorik In City";
        // The take point's first child is re-shown and restored so that a repeated run can trigger
        // it again.
        takePoint.transform.GetChild(0).GetComponent<Renderer>().enabled = true;
        takePoint.transform.GetChild(0).GetComponent<CheckCube>().Restore();

        carToDelivery.GetComponent<Rigidbody>().velocity = Vector3.zero;
        carToDelivery.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        // SendMessage reaches every script on the car that has a method with this name. Input
        // stays off until the take point is reached.
        carToDelivery.SendMessage("ReadUserInput", false);
        carToDelivery.SendMessage("SetDeformation");
        carToDelivery.transform.position = startPoint.position;
        carToDelivery.transform.rotation = startPoint.rotation;
        missionLosed = false;
    }

    void CheckCubeTriggered(GameObject go)
    {
        if (go.tag == "DeliveryPoint")
        {
            guiCtrl.missionStatus[3].text = string.Empty;
            if (!missionLosed)
                gameCtrl.PlayerWin(moneyAward.ToString());
        }
        else if (go.tag == "TakePoint")
        {
            takePoint.SetActive(false);
            deliveryPoint.SetActive(true);
            closedContainer.SetActive(false);
            guiCtrl.missionStatus[3].text = "Gone Priorik in 60 sec";

            gameCtrl.GetPlayerCar().SendMessage("ReadUserInput", false);
            carToDelivery.SendMessage("ReadUserInput", true);

            // Zeroing the velocity and then making the player car kinematic keeps it parked while
            // the other car is driven. OnBtnContinue turns kinematic off again.
            Rigidbody rb = gameCtrl.GetPlayerCar().GetComponent<Rigidbody>();
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
            rb.isKinematic = true;

            GameObject.FindGameObjectWithTag("MainCamera").SendMessage("SwitchTo", 1);
            GameObject.FindGameObjectWithTag("MainCamera").SendMessage("SetTarget", carToDelivery.transform);
            guiCtrl.ShowCarButtons(false);
            guiCtrl.resetBtn.SetActive(false);
            guiCtrl.speed.SetActive(false);

            gameCtrl.navigator.SetActive(true);
            gameCtrl.navigator.GetComponent<Navigator>().SetTarget(deliveryPoint);
            // The timer starts only here, at pickup, so the drive to the take point is untimed.
            gameCtrl.StartTimer(timeToWin);
            guiCtrl.panelTimer.GetComponent<TranslatingPanel>().Show(true);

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
            missionIcon.SetActive(true);
            missionIcon.GetComponentInChildren<CheckCube>().Restore();
        }

        // These steps undo the pickup branch, swapping input, camera and GUI back to the player
        // car. They run whether or not the reward was taken.
        carToDelivery.SendMessage("ReadUserInput", false);
        gameCtrl.GetPlayerCar().SendMessage("ReadUserInput", true);
        gameCtrl.GetPlayerCar().GetComponent<Rigidbody>().isKinematic = false;
        GameObject.FindGameObjectWithTag("MainCamera").SendMessage("SetTarget", gameCtrl.GetPlayerCar().transform);
        guiCtrl.ShowCarButtons(true);
        guiCtrl.resetBtn.SetActive(true);
        guiCtrl.speed.SetActive(true);
        guiCtrl.panelTimer.GetComponent<TranslatingPanel>().Show(false);
        closedContainer.SetActive(true);
    }

    void TimeIsOut()
    {
        missionLosed = true;
        gameCtrl.PlayerLose();
    }

}
