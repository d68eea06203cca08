/*
 * Menu button for one level. It stays locked until the level named openingLevelName has been
 * completed, using the "<name>Complete" key that GameController.PlayerWin writes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour {
    public string levelName;
    public bool isLocked;
    public string openingLevelName;

    private void Start() {
        if(isLocked) {
            // Only levels marked locked in the inspector check the key.
            isLocked = PlayerPrefs.GetInt(openingLevelName + "Complete", 0) != 1;
        }
        foreach(Transform t in transform) {
            // Any child named "Lock" is shown or hidden to match the locked state.
            if(t.gameObject.name == "Lock") {
                t.gameObject.SetActive(isLocked);
            }
        }
        GetComponent<Button>().interactable = !isLocked;
    }

    public void OnBtnLevel() {
        GameObject.FindGameObjectWithTag("MAIN").SendMessage("OnBtnLevelPressed", this.gameObject);
    }
}
