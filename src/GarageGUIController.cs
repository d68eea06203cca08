/*
 * Holds the garage's UI widgets and switches them between states. The displayed car has three
 * states: locked with price and buy button, unlocked with Select, or already selected. The current
 * tuning part has two: price with buy button, or installed. GarageController sets the car state by
 * calling CarLocked first and then, for unlocked cars, CarSelected. PlayerMoney updates the
 * balance text through ShowMoney.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GarageGUIController : MonoBehaviour {
   public GameObject selectBtn;
    public GameObject selectLbl;
    public GameObject priceLbl;
    public GameObject buyBtn;
    public GameObject lockIcon;
    public GameObject dialogBuying;
    public GameObject dialogBuyingPart;
    public GameObject dialogNoMoney;
    public GameObject dialogNoVideo;
    public GameObject dialogFreeCoins;
    public GameObject partPriceLbl;
    public GameObject partBuyBtn;
    public GameObject partInstalledLbl;
    public GameObject garageCanvas;
    public GameObject loadingCanvas;
    public Text moneyTxt;
    private string prefacePrice = "price : ";
    private Color moneyColor;

    private void Awake() {
        moneyColor = moneyTxt.color;
    }

    public void CarLocked(bool locked) {
        // Always hides the Selected label; for an unlocked car, CarSelected runs next and decides
        // whether it shows.
        selectBtn.SetActive(!locked);
        selectLbl.SetActive(false);
        priceLbl.SetActive(locked);
        buyBtn.SetActive(locked);
        lockIcon.SetActive(locked);
    }

    public void SetPrice(int price) {
        // With the preface, a price of 5000 reads "price : 5000".
        priceLbl.GetComponent<Text>().text = prefacePrice + price;
    }

    public void CarSelected(bool selected) {
        selectBtn.SetActive(!selected);
        selectLbl.SetActive(selected);
    }

    public void ShowDialogNoVideo() {
        dialogNoVideo.SetActive(true);
    }

    public void ShowDialogFreeCoins() {
        dialogFreeCoins.SetActive(true);
    }

    public void ShowMoney(string message) {
        moneyTxt.text = message;
    }

    public void ShowMoney(string message, Color clr) {
        moneyTxt.text = message;
        StartCoroutine("ChangeColor", clr);
    }
    /// <summary>
    /// Flashes the money text, then restores its own colour, taken in Awake, after one second of
    /// scaled time.
    /// </summary>
    private IEnumerator ChangeColor(Color clr) {
        moneyTxt.color = clr;
        yield return new WaitForSeconds(1.0f);
        moneyTxt.color = moneyColor;
    }

    /// <summary>
    /// Hides all five car-state widgets, so none of the three car states is shown.
    /// </summary>
    public void DisabledAll() {
        selectBtn.SetActive(false);
        selectLbl.SetActive(false);
        priceLbl.SetActive(false);
        buyBtn.SetActive(false);
        lockIcon.SetActive(false);
    }

    public void ShowPartPrice(string price) {
        partPriceLbl.SetActive(true);
        partPriceLbl.GetComponent<Text>().text = prefacePrice + price;
        partBuyBtn.SetActive(true);
        partInstalledLbl.SetActive(false);
    }
    public void ShowInstalled() {
        partPriceLbl.SetActive(false);
        partBuyBtn.SetActive(false);
        partInstalledLbl.SetActive(true);
    }
}
