/*
 * Scores coins touched by a second trigger collider, adding to CoinDetection's static run count
 * and the stored totals and playing the same per-name coin sounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinDetectionChopper : MonoBehaviour {
    public ParticleSystem ps;
    public AudioSource coinpickup;
    int AllCoinsScore5000;
    public AudioSource[] coinSnd;
    int totalCoinScore;
    void OnTriggerEnter(Collider other)
    {
        // Only the plain coin tag counts here, and the run count and stored total grow by 1 even
        // in 2x mode, while Coins5000 below still gets 2; isCoinCollected is not set.
        if (other.tag == "coin")
        {
            CoinDetection.currentCoinsScore = CoinDetection.currentCoinsScore + 1;

           
            totalCoinScore = CryptograpicEncryption.GetInt("totalCoinScore") + 1;
            CryptograpicEncryption.SetInt("totalCoinScore", totalCoinScore);
            PlayerPrefs.Save();
            // Same grouping as in CoinDetection: (isMSet1 is 7 and isS7M2 absent) or isS1M2
            // absent.
            if ((CryptograpicEncryption.GetInt("isMSet1") == 7 && !CryptograpicEncryption.HasKey("isS7M2") || !CryptograpicEncryption.HasKey("isS1M2")))
            {
                if (CollectableItems.is2xMode == false)
                {
                    CoinDetection.CoinsScore5000 = 1;
                }
                else
                {
                    CoinDetection.CoinsScore5000 = 2;
                }
                AllCoinsScore5000 = CryptograpicEncryption.GetInt("Coins5000") + CoinDetection.CoinsScore5000;
                CryptograpicEncryption.SetInt("Coins5000", AllCoinsScore5000);
            }
            other.gameObject.SetActive(false);
            GameObject.Find("Score").GetComponent<Text>().text = CoinDetection.currentCoinsScore.ToString();

            if (CollectableItems.isMagnetizedCoin == false)
            {
                ps.Emit(1);
            }
        }

        // Sounds go by object name, coin1 to coinSnd[0] through coin7 to coinSnd[6], whether or
        // not the tag scored.
        if (other.gameObject.name == "coin1")
        {
            coinSnd[0].Play();
        }


        if (other.gameObject.name == "coin2")
        {
            coinSnd[1].Play();
        }
        if (other.gameObject.name == "coin3")
        {
            coinSnd[2].Play();
        }
        if (other.gameObject.name == "coin4")
        {
            coinSnd[3].Play();
        }

        if (other.gameObject.name == "coin5")
        {
            coinSnd[4].Play();
        }
        if (other.gameObject.name == "coin6")
        {
            coinSnd[5].Play();
        }
        if (other.gameObject.name == "coin7")
        {
            coinSnd[6].Play();
        }
    }
}
