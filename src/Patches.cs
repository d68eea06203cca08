/*
 * Migrates saved data once per upgrade. Start reads the stored version code (0 when none), applies
 * the changes meant for older saves, then stores newVersionCode. Later launches skip the migration
 * once that stored code is 4 or more.
 */
using UnityEngine;

public class Patches : MonoBehaviour {
    public int newVersionCode;

    private int oldVersionCode;

    private void Start() {
        LoadVersionCode();
        Patch();
        SaveVersionCode();
    }

    private void LoadVersionCode() {
        if(PlayerPrefs.HasKey("VersionCode")) {
            oldVersionCode = PlayerPrefs.GetInt("VersionCode");
        }
    }

    private void Patch() {
        // Everything in this block applies only to saves from before version code 4, including
        // fresh installs, which read 0.
        if(oldVersionCode < 4) {
            // The part presets are only rewritten when car 1 has been bought.
            int isLocked = PlayerPrefs.GetInt("Car1Open", 0);
            if(isLocked == 1) {
                PlayerPrefs.SetString("LockedParts00", "110000000");
                PlayerPrefs.SetString("LockedParts01", "110000000");
                PlayerPrefs.SetString("LockedParts02", "110000000");
                PlayerPrefs.SetString("LockedParts03", "110000000");
                PlayerPrefs.SetString("LockedParts04", "100000000");
                PlayerPrefs.SetString("LockedParts05", "100000000");
                PlayerPrefs.SetString("LockedParts06", "100100000");
                PlayerPrefs.SetString("LockedParts07", "100100000");
                PlayerPrefs.SetString("LockedParts08", "100100000");
                int index = PlayerPrefs.GetInt("SelectedCarIndex", 0);
                // When car 1 was the selected car, car 0's installed parts and colour are reset
                // and car 0 is selected again.
                if(index == 1) {
                    PlayerPrefs.SetString("InstalledParts0", "111100333");
                    PlayerPrefs.SetInt("CarColor0", 0);
                    PlayerPrefs.SetInt("SelectedCarIndex", 0);
                }
            }
            string installedParts = null;
            if(PlayerPrefs.HasKey("InstalledParts0")) {
				installedParts = PlayerPrefs.GetString("InstalledParts0");
                // A stored value shorter than nine characters is replaced by nine zeros; a missing
                // key is left absent.
                if(installedParts.Length < 9) {
                    installedParts = "000000000";
                    PlayerPrefs.SetString("InstalledParts0", installedParts);
                }
            }
        }
    }

    private void SaveVersionCode() {
        PlayerPrefs.SetInt("VersionCode", newVersionCode);
    }
}
