/*
 * Runs the garage scene. Next and Prev step through the cars array, and each step shows one car
 * and refreshes its locked, price or select state in GarageGUIController. Ownership is stored in
 * PlayerPrefs under "Car<index>Open", and the chosen car under "SelectedCarIndex", which the
 * mission scene reads. Buying takes two steps: OnBtnBuy and OnBtnBuyPart only compare the balance
 * with the price and open the buying or no-money dialog. PlayerBuyCar and PlayerBuyPart then take
 * the money through PlayerMoney and record the purchase. The shown car is also handed to
 * TuningController.
 */
using UnityEngine;

public class GarageController : MonoBehaviour {
    public GameObject[] cars;
    public string menuSceneName;
	public int freeCoinsReward = 1000;

	/// <summary>
	/// curCarIndex is the car on display; selCarIndex is the one saved as the player's choice. The
	/// two differ while the player is browsing.
	/// </summary>
	private int curCarIndex;
    private int selCarIndex;
    private GarageGUIController guiController;
    private PlayerMoney money;
    private TuningController tuningCtrl;

    private void Awake() {
        tuningCtrl = FindObjectOfType<TuningController>();
        guiController = GetComponent<GarageGUIController>();
        money = GetComponent<PlayerMoney>();
    }

    private void Start() {
        // Without a saved choice, the garage opens on car 0.
        if(PlayerPrefs.HasKey("SelectedCarIndex")) {
            selCarIndex = PlayerPrefs.GetInt("SelectedCarIndex");
        }
        curCarIndex = selCarIndex;
        ShowCar(curCarIndex);
    }

    private void Update() {
        // Unlike OnBtnExit, Escape loads the menu directly, without calling SaveConfigByExit or
        // showing the loading canvas.
        if(Input.GetKeyUp(KeyCode.Escape)) {
            Application.LoadLevel(menuSceneName);
        }
    }

    public void OnBtnExit() {
        tuningCtrl.SaveConfigByExit();
        guiController.garageCanvas.SetActive(false);
        guiController.loadingCanvas.SetActive(true);
        Application.LoadLevel(menuSceneName);
    }

    public void OnBtnNext() {
        curCarIndex++;
        // Wraps past the end: with three cars, index 2 becomes 3, which equals Length, and goes
        // back to 0.
        if(curCarIndex == cars.Length) {
            curCarIndex = 0;
        }
        ShowCar(curCarIndex);
    }

    public void OnBtnPrev() {
        curCarIndex--;
        // Wraps the other way: stepping back from index 0 to -1 jumps to the last car.
        if(curCarIndex == -1) {
            curCarIndex = cars.Length - 1;
        }
        ShowCar(curCarIndex);
    }

    public void OnBtnBuy() {
        int mon = money.GetMoney();
        int price = cars[curCarIndex].GetComponent<CarLocked>().carPrice;
        // An exact balance is enough: a balance of 1000 against a price of 1000 opens the buying
        // dialog.
        if(mon >= price) {
            guiController.dialogBuying.SetActive(true);
        } else {
            guiController.dialogNoMoney.SetActive(true);
        }
    }

    public void OnBtnBuyPart() {
        int mon = money.GetMoney();
        int price = tuningCtrl.GetCurrentPartPrice();
        if(mon >= price) {
            guiController.dialogBuyingPart.SetActive(true);
        } else {
            guiController.dialogNoMoney.SetActive(true);
        }
    }

	public void FreeCoinsReward() {
        money.AddMoney(freeCoinsReward, false);
    }
    public void OnBtnFreeCoins() {
        guiController.ShowDialogFreeCoins();
    }
	public void OnBtnShowRewardedVideo() {
		if(!AdsManager.Instance.ShowAdsReward()) {
            guiController.ShowDialogNoVideo();
        }
	}

	public void OnBtnSelect() {
        selCarIndex = curCarIndex;
        // Saves the choice that GameController.LoadCar reads when a mission starts.
        PlayerPrefs.SetInt("SelectedCarIndex", selCarIndex);
        ShowCar(curCarIndex);
    }

    /// <summary>
    /// Hides every car first so that only one is active. The lock UI is then refreshed for
    /// curCarIndex, not for index; every caller passes curCarIndex.
    /// </summary>
    private void ShowCar(int index) {
        foreach(GameObject car in cars) {
            car.SetActive(false);
        }
        cars[index].SetActive(true);
        CheckCarLock();
        tuningCtrl.SetCurrentCarGarage(cars[index].transform);
    }

    private void CheckCarLock() {
        CarLocked temp = cars[curCarIndex].GetComponent<CarLocked>();
        // PlayerPrefs is only read while the component still reports the car as locked. Once the
        // flag is cleared it stays cleared for this scene, and a car set unlocked in the inspector
        // never reads its key.
        if(temp.carLocked) {
            temp.carLocked = IsCarLocked();
        }
        if(temp.carLocked) {
            guiController.CarLocked(true);
            guiController.SetPrice(temp.carPrice);
        } else {
            guiController.CarLocked(false);
            CheckCarSelect();
        }
    }

    private bool IsCarLocked() {
        // A missing key reads as 0, so a car counts as locked until PlayerBuyCar writes 1.
        int isLocked = PlayerPrefs.GetInt("Car" + curCarIndex + "Open", 0);
        if(isLocked == 0) {
            return true;
        } else {
            return false;
        }
    }

    private void CheckCarSelect() {
        // An unlocked car shows Select, or Selected once it is the chosen car.
        guiController.CarSelected(curCarIndex == selCarIndex);
    }

    public void PlayerBuyCar() {
        int price = cars[curCarIndex].GetComponent<CarLocked>().carPrice;
        // The price is taken off with a negative AddMoney, which saves and flashes the new
        // balance. This method does not itself compare the balance with the price.
        money.AddMoney(-price, false);
        PlayerPrefs.SetInt("Car" + curCarIndex + "Open", 1);
        cars[curCarIndex].GetComponent<CarLocked>().carLocked = false;
        // Showing the car again switches the UI from the locked state to Select.
        ShowCar(curCarIndex);
    }

    public void PlayerBuyPart() {
        int price = tuningCtrl.GetCurrentPartPrice();
        money.AddMoney(-price, false);
        tuningCtrl.PlayerBuyPart();
    }

    public Transform GetCarTransform() {
        return cars[curCarIndex].transform;
    }
}
