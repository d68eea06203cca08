/*
 * Runs a two-stage delivery. The navigator first points at the object to pick up. Touching an
 * object tagged "DeliveryGO" hides it, shows the delivery point and retargets the navigator.
 * Touching one tagged "DeliveryPoint" reports a win with the stored award.
 */
using UnityEngine;

public class Mission3 : MonoBehaviour {

    int moneyAward;
    public GameObject objectToDelivery;
    public GameObject deliveryPoint;
    GameController gameCtrl;
    GUIController guiCtrl;
    void Awake()
    {
        GameObject main = GameObject.FindGameObjectWithTag("MAIN");
        gameCtrl = main.GetComponent<GameController>();
        guiCtrl = main.GetComponent<GUIController>();
    }
    void Start()
    {
        objectToDelivery.SetActive(true);
        deliveryPoint.SetActive(false);
        guiCtrl.missionStatus[2].text = string.Empty;
        gameCtrl.navigator.SetActive(true);
        gameCtrl.navigator.GetComponent<Navigator>().SetTarget(objectToDelivery);
    }

    void CheckCubeTriggered(GameObject go)
    {
        // The status line is cleared on every trigger, whichever tag the object carries.
        guiCtrl.missionStatus[2].text = string.Empty;
        if (go.tag == "DeliveryGO")
        {
            objectToDelivery.SetActive(false);
            deliveryPoint.SetActive(true);
            gameCtrl.navigator.GetComponent<Navigator>().SetTarget(deliveryPoint);
        }
        else if (go.tag == "DeliveryPoint")
        {
            gameCtrl.PlayerWin(moneyAward.ToString());
        }
    }

    void MoneyAward(int _moneyAward)
    {
        moneyAward = _moneyAward;
    }

    public void OnBtnContinue(bool withReward)
    {
        // The award is added only when the reward is taken; otherwise nothing in the mission is
        // reset.
        if (withReward)
        {
            gameCtrl.AddMoney(moneyAward);
        }
    }
}
