/*
 * Keeps one scene-wide UI canvas reachable through the static canvas field and lets other scripts
 * set its texts, show its screens and move the position dots. Awake registers the first instance
 * and destroys any later duplicate, so callers go through PlayerCanvas.canvas. In the editor,
 * Reset fills the serialized references by object name. During play, Initialize blanks every text
 * and the Write and Show methods then update single elements.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System;
using System.Linq;

public class PlayerCanvas : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to run Awake, and stays pointing at it while that instance lives.
    /// </summary>
    public static PlayerCanvas canvas;
    [SerializeField]
    [Header("Singleton Text")]
    Text gameStatusText;
    [SerializeField]
    Text RunScoreCount;
    [SerializeField]
    Text CoinScore;
    [SerializeField]
    Text CountdownTimer;
    [SerializeField]
    Text Winner;
    [SerializeField]
    Text logger;

    [SerializeField]
    Text ReturningCount;
    [SerializeField]
    Text dotPosText;
    [SerializeField]
    Text returningText;
    [SerializeField]
    public Text positionText;
    [SerializeField]
    Text RunScore;
    [SerializeField]
    Text CoinsCollected;
    [SerializeField]
    Text p1Name;
    [SerializeField]
    Text p2Name;
    [SerializeField]
    Text vs;

    [SerializeField]
    [Header("Singleton GameObject")]
    [Space]
    GameObject CountdownScreen;
    [SerializeField]
    GameObject FinishScreen;
    [SerializeField]
    public GameObject hostDotObj;
    [SerializeField]
    public GameObject clientDotObj;
    [SerializeField]
    GameObject WinnerBar;

    [SerializeField]
    GameObject NM;

    void Awake()
    {
        // Unity's null check is true both before any instance exists and after the stored one was
        // destroyed, so a canvas from a newly loaded scene can take over.
        if (canvas == null)
        {
            canvas = this;
        }
        else if (canvas != this)
        {
            // Destroys the whole GameObject, not just this component, so anything else on a
            // duplicate canvas is removed too.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset. GameObject.Find
    /// matches only active objects by exact name, so each listed object must exist and be active at
    /// that moment, or GetComponent is called on null and throws. NM is not filled here.
    /// </summary>
    void Reset()
    {
        gameStatusText = GameObject.Find("GameStatusText").GetComponent<Text>();
        RunScoreCount = GameObject.Find("RunScoreCount").GetComponent<Text>();
        CoinScore = GameObject.Find("CoinScore").GetComponent<Text>();
        CountdownTimer = GameObject.Find("CountdownTimer").GetComponent<Text>();
        Winner = GameObject.Find("Winner").GetComponent<Text>();
        ReturningCount= GameObject.Find("ReturningCount").GetComponent<Text>();
        CountdownScreen = GameObject.Find("CountdownScreen");
        FinishScreen = GameObject.Find("FinishScreen");
        hostDotObj = GameObject.Find("hostDotObj");
        clientDotObj = GameObject.Find("clientDotObj");
        positionText = GameObject.Find("PositionText").GetComponent<Text>();
        logger = GameObject.Find("Logger").GetComponent<Text>();
        dotPosText = GameObject.Find("dotPosText").GetComponent<Text>();
        returningText = GameObject.Find("Returning").GetComponent<Text>();
        WinnerBar = GameObject.Find("WinnerBar");
        RunScore = GameObject.Find("RunScore").GetComponent<Text>();
        CoinsCollected = GameObject.Find("CoinsCollected").GetComponent<Text>();
        p1Name = GameObject.Find("p1Name").GetComponent<Text>();
        p2Name= GameObject.Find("p2Name").GetComponent<Text>();
        vs= GameObject.Find("vs").GetComponent<Text>();
    }

    /// <summary>
    /// Every field used here must already be assigned, since none is null-checked; screens and dots
    /// keep their active state.
    /// </summary>
    public void Initialize()
    {
        gameStatusText.text = string.Empty;
        RunScoreCount.text = string.Empty;
        CoinScore.text = string.Empty;
        CountdownTimer.text = string.Empty;
        Winner.text = string.Empty;
        ReturningCount.text = string.Empty;
        positionText.text = string.Empty;
        logger.text = string.Empty;
        dotPosText.text = string.Empty;
        returningText.text = string.Empty;
        RunScore.text= string.Empty;
        CoinsCollected.text = string.Empty;
        p1Name.text = string.Empty;
        p2Name.text = string.Empty;
        vs.text = string.Empty;

    }

    /// <summary>
    /// Quietly ignores the call when the text reference is missing; only this method and
    /// WriteReturningText check for null.
    /// </summary>
    public void WriteGameStatusText(string text) {
        if (gameStatusText != null) {
            gameStatusText.text = text;
        }
    }

    public void WriteRunScoreCountText(string text) {
        RunScoreCount.text = text;
    }
    public void WriteCoinScoreText(string text) {
        CoinScore.text = text;
    }
    public void WriteCountdownTimerText(string text) {
        CountdownTimer.text = text;
    }
    public void WriteWinnerText(string text) {
        Winner.text = text;
    }
    public void WriteReturnCountText(string text) {
        ReturningCount.text = text;
    }
    public void WriteLoggerText(string text) {
        logger.text = text;
    }
    public void WriteDotPosText(string text) {
        dotPosText.text = text;
    }
    public void HideCountdownScreen() {
        CountdownScreen.SetActive(false);
    }
    public void ShowFinishScreen() {
        FinishScreen.SetActive(true);
    }

    public void ClientPosition(Vector3 pos) {
        clientDotObj.transform.position = pos;
    }

    /// <summary>
    /// Replaces the stored reference instead of moving the existing dot, so later uses of
    /// hostDotObj refer to the object passed in.
    /// </summary>
    public void HostGameObj(GameObject hostgo) {
        hostDotObj = hostgo;
    }

    public void WritePositionText(string text) {
        positionText.text = text;
    }

    public void WriteReturningText(string text) {
        if (returningText != null) {
            returningText.text = text;
        }
    }

    public void ShowWinnerBar() {
        WinnerBar.SetActive(true);
    }

    public void WriteRunScoreText(string text) {
        RunScore.text = text;
    }

    public void WriteCoinsCollectedText(string text) {
        CoinsCollected.text = text;
    }

    public void WriteP1NameText(string text) {
        p1Name.text = text;
    }
    public void WriteP2NameText(string text) {
        p2Name.text = text;
    }
    public void WriteVSText(string text) {
        vs.text = text;
    }

    /// <summary>
    /// Loads by build index in Single mode, which unloads every open scene, including the one
    /// holding this canvas.
    /// </summary>
    public void GotoLoby() {
        SceneManager.LoadScene(5, LoadSceneMode.Single);
    }
}
