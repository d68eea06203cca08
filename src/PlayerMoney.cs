/*
 * Keeps the player's balance in PlayerPrefs alongside an MD5 hash of its decimal text, and shows
 * it through whichever GUI controller shares the object. LoadMoney runs in Start, after Awake has
 * found the controllers. AddMoney changes the balance by any signed amount, saves it with a new
 * hash and flashes the display.
 */
using UnityEngine;

public class PlayerMoney : MonoBehaviour {
    
    public string preface;
    public bool withSound;
    private int money;
    private GUIController guiCtrl;
    private GarageGUIController garageGuiCtrl;
    private string clickSound = "coin_bay";

    private void Awake() {
        guiCtrl = GetComponent<GUIController>();
        garageGuiCtrl = GetComponent<GarageGUIController>();
    }

    private void Start() {
        if(withSound) {
            // The clip is loaded by name from Resources at runtime; it only plays when AddMoney is
            // asked for sound.
            gameObject.AddComponent<AudioSource>();
            GetComponent<AudioSource>().clip = Resources.Load(clickSound) as AudioClip;
            GetComponent<AudioSource>().playOnAwake = false;
        }

        LoadMoney();
    }

    private void LoadMoney() {
        string prefMoneyBuf = null;
        string myMoneyMD5Buf = null;
        string verifyField = Utilities.moneyVerifyField;
        if(PlayerPrefs.HasKey("money")) {
            money = PlayerPrefs.GetInt("money");
            // A balance of 250 is hashed as the text "250", the same way SaveMoney writes it.
            myMoneyMD5Buf = Utilities.Md5Sum(money + string.Empty);
        }
        if(PlayerPrefs.HasKey(verifyField)) {
            prefMoneyBuf = PlayerPrefs.GetString(verifyField);
        }

        // Any mismatch, including a missing hash key, resets the balance to 0 and saves it. When
        // no balance has been saved, there is nothing to check and the balance stays 0.
        if(myMoneyMD5Buf != null && !myMoneyMD5Buf.Equals(prefMoneyBuf)) {
            money = 0;
            SaveMoney();
        }

        // Loading shows the balance in GUIController when it is present, otherwise in the garage
        // controller; AddMoney updates both.
        if(guiCtrl) {
            guiCtrl.ShowMoney(preface + string.Empty + money);
        } else if(garageGuiCtrl) {
            garageGuiCtrl.ShowMoney(preface + string.Empty + money);
        }
    }

    public int GetMoney() {
        return money;
    }

    public void AddMoney(int _money, bool sound) {
        money += _money;
        SaveMoney();
        if(guiCtrl) {
            guiCtrl.ShowMoney(preface + string.Empty + money, new Color(1, 0, 0, 0.5f));
        }
        if(garageGuiCtrl) {
            garageGuiCtrl.ShowMoney(preface + string.Empty + money, new Color(1, 0, 0, 0.5f));
        }
        if(withSound && sound) {
            GetComponent<AudioSource>().Play();
        }
    }

    private void SaveMoney() {
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetString(Utilities.moneyVerifyField, Utilities.Md5Sum(money + string.Empty));
    }
}
