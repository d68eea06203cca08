using UnityEngine;

/// <summary>
/// Shows, installs and buys the tuning parts of the current car. Keys: InstalledParts{car} (one digit a
/// category index), CarColor{car} and, through CarPartCategory, LockedParts{car}{category}. In the game
/// scene it puts the player's car in its saved parts and colour.
/// </summary>
public class TuningController : MonoBehaviour {
	private Transform car;
	private int carIndex;
	private CarPartCategory[] categories;
	private CarPartCategory curCategory;
	private CommonPart curPart;
	private GarageGUIController guiController;
	private string installedPartsDefaultValue = "000000000";

	void Awake () {
		guiController = GetComponent<GarageGUIController>();
	}

	void Start () {
		GameController gameCtrl = GetComponent<GameController>();
		if (gameCtrl) {
			SetCurrentCarGarage(gameCtrl.GetPlayerCar().transform);
		}
	}

	/// <summary>
	/// Leaving a car puts back what was only shown on it; the new car gets its installed parts and colour.
	/// </summary>
	public void SetCurrentCarGarage (Transform _car) {
		if (car) {
			SaveConfigByExit();
		}
		car = _car;
		carIndex = car.GetComponent<CarLocked>().carIndex;
		categories = car.GetComponentsInChildren<CarPartCategory>();
		// The colour goes first: painting puts the car material back on the body, and the parts then go on
		// in that colour.
		car.GetComponent<ColorSetting>().SetColor(PlayerPrefs.GetInt("CarColor" + carIndex, 0));
		string installedParts = PlayerPrefs.GetString("InstalledParts" + carIndex, installedPartsDefaultValue);
		foreach (CarPartCategory category in categories) {
			category.installedPartIndex = installedParts[category.carPartCategoryIndex] - '0';
			ShowPart(category, category.parts[category.installedPartIndex]);
		}
		curCategory = null;
		curPart = null;
	}

	public void OnBtnCategory (int index) {
		foreach (CarPartCategory category in categories) {
			if (category.carPartCategoryIndex == index) {
				curCategory = category;
				curPart = ShownPart(category);
			}
		}
	}

	/// <summary>
	/// An unlocked part is installed at once; a locked one is only shown, with its price.
	/// </summary>
	public void OnBtnPart (int index) {
		if (!curCategory || index >= curCategory.parts.Length) {
			return;
		}
		curPart = curCategory.parts[index];
		ShowPart(curCategory, curPart);
		if (curPart.unlocked) {
			curCategory.installedPartIndex = index;
			SaveConfig();
			guiController.ShowInstalled();
		} else {
			guiController.ShowPartPrice(curPart.price.ToString());
		}
	}

	public int GetCurrentPartPrice () {
		return curPart.price;
	}

	public void PlayerBuyPart () {
		curCategory.UnlockedPart(curPart.carPartIndex);
		curPart.unlocked = true;
		SaveConfig();
		guiController.ShowInstalled();
	}

	public void OnBtnColor (int num) {
		car.GetComponent<ColorSetting>().SetColor(num);
		PlayerPrefs.SetInt("CarColor" + carIndex, num);
		foreach (CarPartCategory category in categories) {
			ShownPart(category).SendMessage("OnBtnPart", true);
		}
	}

	public void SaveConfigByExit () {
		foreach (CarPartCategory category in categories) {
			CommonPart installed = category.parts[category.installedPartIndex];
			if (!installed.selected) {
				ShowPart(category, installed);
			}
		}
		SaveConfig();
	}

	private void SaveConfig () {
		char[] installedParts = PlayerPrefs.GetString("InstalledParts" + carIndex, installedPartsDefaultValue).ToCharArray();
		foreach (CarPartCategory category in categories) {
			installedParts[category.carPartCategoryIndex] = (char)('0' + category.installedPartIndex);
		}
		PlayerPrefs.SetString("InstalledParts" + carIndex, new string(installedParts));
	}

	private CommonPart ShownPart (CarPartCategory category) {
		foreach (CommonPart part in category.parts) {
			if (part.selected) {
				return part;
			}
		}
		return category.parts[0];
	}

	// The part it replaces hears OnBtnPart(false) first, then the chosen part OnBtnPart(true).
	private void ShowPart (CarPartCategory category, CommonPart part) {
		ShownPart(category).SendMessage("OnBtnPart", false);
		part.SendMessage("OnBtnPart", true);
	}
}
