/*
 * Runs a level shop screen where stored gems unlock the Village level. Start installs five keys
 * into CryptograpicEncryption and then shows the gem total. LevelInfo and BuyVillage read and
 * write gem counts and ownership flags through that class, and a purchase refreshes both the
 * labels and the counter.
 */
using UnityEngine;
using System.Timers;
using UnityEngine.UI;

public class LevelShop : MonoBehaviour {
    /// <summary>
    /// Static so other scripts can read it; Awake clears it each time the component loads.
    /// </summary>
    static public bool isLevelShop = false;
    private int totalGems;
    private int totalCoins;

    public GameObject IAPPopup;
    public GameObject GemsCounter;

    // Use this for initialization
    void Awake() {
        isLevelShop = false;
        
    }

    void Start() {
        string[] keys = new string[5];
        keys[0] = "<ENCRYPTION_KEY_1>";
        keys[1] = "<ENCRYPTION_KEY_2>";
        keys[2] = "<ENCRYPTION_KEY_3>";
        keys[3] = "<ENCRYPTION_KEY_4>";
        keys[4] = "<ENCRYPTION_KEY_5>";

        // Keys are set before InitializePowerCoinGems, whose HasKey and GetInt calls come after
        // this assignment.
        CryptograpicEncryption.keys = keys;

        InitializePowerCoinGems();

    }

    void InitializePowerCoinGems() {
        if (CryptograpicEncryption.HasKey("totalGemsScore")) {
            GemsCounter.GetComponent<Text>().text = CryptograpicEncryption.GetInt("totalGemsScore").ToString();
        } else {
            // With no stored total, the on-screen count falls back to ObstacleDetection's static
            // score.
            GemsCounter.GetComponent<Text>().text = ObstacleDetection.totalGemsScore.ToString();
        }
    }
    public void LevelInfo() {

        if (CryptograpicEncryption.HasKey("Village")) {
            GameObject.Find("VillageButtonText").GetComponent<Text>().text = "Owned";
            GameObject.Find("VillageValue").GetComponent<Text>().text = "Owned";
            GameObject.Find("VillageBuyButton").GetComponent<Button>().interactable = false;
        } else {
           
            GameObject.Find("VillageValue").GetComponent<Text>().text = 100.ToString() + " Gems";
            // For example, 120 stored gems shows Buy and 99 shows No Gems.
            if (CryptograpicEncryption.GetInt("totalGemsScore") >= 100) {
                GameObject.Find("VillageButtonText").GetComponent<Text>().text = "Buy";
            } else {
                GameObject.Find("VillageButtonText").GetComponent<Text>().text = "No Gems";
            }
        }
    }
    public void BuyVillage() {
        
        if (CryptograpicEncryption.GetInt("totalGemsScore") >= 100) {
            // For example, 150 gems leaves 50 stored; the purchase also sets character and level
            // selections.
            totalGems = CryptograpicEncryption.GetInt("totalGemsScore") - 100;
            CryptograpicEncryption.SetInt("Village", 1);
            CryptograpicEncryption.SetInt("totalGemsScore", totalGems);
            CryptograpicEncryption.SetInt("Shivaji", 1);
            CryptograpicEncryption.SetInt("selectedCharacter", 2);
            CryptograpicEncryption.SetInt("selectedLevel", 1);
            PlayerPrefs.Save();
            // Refreshing after the writes makes the labels show Owned and the counter the reduced
            // total.
            LevelInfo();
            InitializePowerCoinGems();
            GameObject.Find("BuySound").GetComponent<AudioSource>().Play();
        } else {
            GameObject.Find("ClickButton").GetComponent<AudioSource>().Play();
        }
    }
    public void Levelshop() {

        // Clearing the other shops' flags leaves the level shop as the only active one.
        Shop.isItemShop = false;
        CharacterShop.isCharacterShop = false;
        isLevelShop = true;
    }
}
