/*
 * Handles the main-menu buttons: each one loads a named scene, opens a link, or asks AdsManager
 * for an ad at a given location. The Play and Garage buttons first swap the menu canvas for the
 * loading canvas; Free Ride loads without that swap.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {
    public string playLevel;
	public string freeRideLevel;
    public string exitLevel;
    public string garageLevel;
    public string bundleIdentifier;
	public string vkLink;
	public string fbLink;
    public GameObject menuCanvas;
    public GameObject loadingCanvas;
	
	public void OnBtnPlay() {
        LoadingScreen();
        // The ad request comes before LoadLevel and is skipped when no AdsManager instance exists.
        if(AdsManager.Instance) {
            AdsManager.Instance.ShowAds(Location.Preview);
        }
        Application.LoadLevel(playLevel);
    }
    public void OnBtnMore() {
        if(AdsManager.Instance) {
            AdsManager.Instance.ShowAds(Location.MoreGames);
        }
    }

    public void OnBtnRate() {
        // The store page URL is built from the bundle identifier; when the identifier is empty,
        // the method only logs a message.
        if(!bundleIdentifier.Equals(string.Empty)) {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + bundleIdentifier);
        } else {
            Debug.Log("Google Play Game Link not defined");
        }
    }

    public void OnBtnGarage() {
        LoadingScreen();
        Application.LoadLevel(garageLevel);
    }

    public void OnBtnExit() {
        Application.Quit();
    }

	public void OnBtnFreeRide() {
		Application.LoadLevel(freeRideLevel);
	}

	public void OnBtnVk() {
		// When a link is empty, only a message is logged and nothing opens.
		if(!vkLink.Equals(string.Empty)) {
            Application.OpenURL(vkLink);
        } else {
            Debug.Log("Social Group Link not defined");
        }
	}

	public void OnBtnFb() {
		if(!fbLink.Equals(string.Empty)) {
            Application.OpenURL(fbLink);
        } else {
            Debug.Log("Social Group Link not defined");
        }
	}

    private void LoadingScreen() {
        menuCanvas.SetActive(false);
        loadingCanvas.SetActive(true);
    }
}
