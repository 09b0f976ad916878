/*
 * Pulls objects tagged "coin" toward the object tagged "bag" while the public static
 * isMagnetizedCoin flag is on, and times that effect out. Other code sets the flag; Awake clears
 * it and Start caches the bag. Each physics step before game over, the timer grows, the meter
 * drains, and nearby coins move.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagnetizedCoin : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one state, and Awake resets it to off.
    /// </summary>
    public static bool isMagnetizedCoin = false;

    GameObject RajiniPlayer;
    public float MagnetizedTimer;
    float MaxMagnetizedTime = 10;
    GameObject[] currentCoins;
    public GameObject meter;

    void Awake()
    {
        isMagnetizedCoin = false;
    }

    void Start()
    {
        RajiniPlayer = GameObject.FindGameObjectWithTag("bag");
    }
    void FixedUpdate()
    {
        if (!ObstacleDetection.isGameOver)
        {
            currentCoins = GameObject.FindGameObjectsWithTag("coin");
            if (isMagnetizedCoin)
            {
                MagnetizedTimer += 1 * Time.deltaTime;
                // Drains 1/10 of the fill per second, so a full meter empties as the timer reaches
                // 10; after 5 seconds the fill is 0.5.
                meter.GetComponent<Image>().fillAmount -= 1 / MaxMagnetizedTime * Time.deltaTime;

                if (MagnetizedTimer >= MaxMagnetizedTime)
                {
                    isMagnetizedCoin = false;
                    MagnetizedTimer = 0;

                    // Hides the meter, then refills it so the next activation starts full.
                    GameObject.Find("MagnetMeter").SetActive(false);
                    meter.GetComponent<Image>().fillAmount = 1;
                }
            }


            foreach (GameObject go in currentCoins)
               
            {
                if (isMagnetizedCoin)
                {
                    // Only coins within 15 units are pulled, at 20 units per second.
                    if (Vector3.Distance(go.transform.position, RajiniPlayer.transform.position) < 15 )
                    {
                        go.transform.Translate((RajiniPlayer.transform.position - go.transform.position).normalized * 20 * Time.deltaTime, Space.World);
                    }

                }
            }
        }
      
    }

    void OnTriggerStay(Collider other)
    {
        Collider SellerObject = other.GetComponent<Collider>();
        if (SellerObject.gameObject.tag == "FFSeller")
        {
        }
    }
    void OnTriggerEnter(Collider other)
    {
        Collider Playerother = other.GetComponent<Collider>();
        if (Playerother.gameObject.tag == "coin")
        {
        }
    }

   
  

   
}
