// Stand-in for the ad service: it logs where an ad would show, and plays the rewarded video at once.
using UnityEngine;

public enum Location { Preview, MissionEnd, MoreGames }

public class AdsManager : MonoBehaviour {
	public static AdsManager Instance;

	void Awake () {
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void ShowAds (Location location) {
		Debug.Log("Ad: " + location);
	}

	/// <summary>
	/// The video is watched to the end at once, and the loaded garage gets its reward. False where no
	/// garage is loaded.
	/// </summary>
	public bool ShowAdsReward () {
		GarageController garage = FindObjectOfType<GarageController>();
		if (!garage) {
			return false;
		}
		Debug.Log("Ad: rewarded video watched");
		garage.FreeCoinsReward();
		return true;
	}
}
