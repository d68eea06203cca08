/*
 * Keeps a row of money pickups in step with a string saved in PlayerPrefs, one character per child
 * in child order, where '1' means still available. Awake caches the children and applies the
 * string. CheckCubeTriggered adds the prize, flips the matching character to '0', saves the string
 * and hides the pickup.
 */
using UnityEngine;

public class PrizeMoney : MonoBehaviour {

    public int prizeAmount;
    Transform[] pack;
    string moneyPack;

    GameController gameCtrl;

    void Awake()
    {
        gameCtrl = GameObject.FindGameObjectWithTag("MAIN").GetComponent<GameController>();

        int i = 0;
        pack = new Transform[transform.childCount];
        foreach (Transform child in transform)
            pack[i++] = child;

        LoadPrizes();
          
    }
	void LoadPrizes ()
    {
        if (PlayerPrefs.HasKey("moneyPack"))
            moneyPack = PlayerPrefs.GetString("moneyPack");
        else
        {
            PlayerPrefs.SetString("moneyPack", this.MoneyPackInit());
        }

        // With saved "101" and four children, children 0 and 2 are shown and child 1 is hidden.
        // Child 3 is untouched by this loop and is then padded, so the string becomes "1011".
        for (int i = 0; i < moneyPack.Length && i < pack.Length; i++)
        {
            if (moneyPack[i] == '1')
                pack[i].gameObject.SetActive(true);
            else
                pack[i].gameObject.SetActive(false);
        }

        if (moneyPack.Length < pack.Length)
        {
            for (int i = moneyPack.Length; i < pack.Length; i++)
            {
                moneyPack += "1";
            }
        }
    }

    string MoneyPackInit()
    {
        for (int i = 0; i < pack.Length; i++)
        {
            moneyPack += "1";
        }
        return moneyPack;
    }

    void CheckCubeTriggered(GameObject findedObject)
    {
        gameCtrl.AddMoney(prizeAmount);
        for (int i = 0; i < pack.Length; i++)
        {
            if (pack[i].gameObject == findedObject)
                if (moneyPack[i] == '1')
                {
                    // Strings are immutable, so the character is replaced by removing it and
                    // inserting "0"; for example, "101" at index 2 becomes "100".
                    moneyPack = moneyPack.Remove(i, 1);
                    moneyPack = moneyPack.Insert(i, "0");
                    break;
                }
        }

        PlayerPrefs.SetString("moneyPack", moneyPack);
        findedObject.SetActive(false);
    }
}
