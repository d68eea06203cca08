/*
 * Collects the CommonPart components beneath this object and marks each one locked or unlocked
 * from a string of flag characters stored in PlayerPrefs. The key joins the grandparent's
 * CarLocked.carIndex with this category's index. UnlockedPart sets one flag to "1", saves the
 * whole string back under the same key and records that part as installed.
 */
using UnityEngine;

public class CarPartCategory : MonoBehaviour {
	
	
	public CarPartCategories carPartCategoryName;
	public int carPartCategoryIndex;
	public Sprite carPartCategoryIcon;
	
	[HideInInspector]
	public CommonPart[] parts;
	
	[HideInInspector]
	public int installedPartIndex;
	
	private string[] partsUnlockedArray;
	private int carIndex;
	
	private string partsUnlockedDefaultValue = "100000000";
	
	void Awake () {
		parts = GetComponentsInChildren<CommonPart>();

		try {
			carIndex = transform.parent.parent.GetComponent<CarLocked>().carIndex;
		}
		catch {
			return;
		}
		
		// Car 2, category 3 reads key "LockedParts23"; flags map to parts in child order.
		string partsUnlocked = PlayerPrefs.GetString("LockedParts" + carIndex + carPartCategoryIndex, partsUnlockedDefaultValue);
		partsUnlockedArray = new string[partsUnlocked.Length];
		for (int i = 0; i < partsUnlocked.Length; i++) {
			partsUnlockedArray[i] = partsUnlocked[i].ToString();
		}
		
		int j = 0;
		foreach (CommonPart part in parts) {
			part.unlocked = IsUnlockedPart(partsUnlockedArray[j++]);
		}
	}
	
	private bool IsUnlockedPart (string partUnlockedFlag) {
		if (partUnlockedFlag.Equals("1")) {
			return true;
		}
		return false;
	}
	
	public void UnlockedPart (int num) {
		partsUnlockedArray[num] = "1";
		PlayerPrefs.SetString("LockedParts" + carIndex + carPartCategoryIndex, string.Join(string.Empty, partsUnlockedArray));
		
		installedPartIndex = num;
	}
}
