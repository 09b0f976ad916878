/*
 * Runs the pre-race countdown on the server and drives each client's start of the run. The
 * server's coroutine counts down using frame time and sends an RPC only when the whole-second
 * value changes. Clients spawn a random hurdle while the count is above zero, then trigger the run
 * and hide the countdown screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class GameplayUIManagerM : NetworkBehaviour
{
    [SerializeField] private Animator RajiniAnimator;

    public float prematchCountdown = 10f;
    public bool isStart;
    public bool isStartControl;

    [ServerCallback]
    void Start()
    {
        StartCoroutine(ServerCountdownCoroutine());
    }

    public void StartGame()
    {
        // Needs an Animator on this same object that has a "StartRun" trigger.
        gameObject.GetComponent<Animator>().SetTrigger("StartRun");
        isStart = true;
        isStartControl = true;

    }

    [Server]
    public IEnumerator ServerCountdownCoroutine()
    {
        float remainingTime = prematchCountdown;
        // With the default of 10 seconds, this starts at 10, and clients receive 9, 8 and so on as
        // each whole second passes.
        int floorTime = Mathf.FloorToInt(remainingTime);

        while (remainingTime > 0)
        {
            yield return null;
            remainingTime -= Time.deltaTime;
            int newFloorTime = Mathf.FloorToInt(remainingTime);

            if (newFloorTime != floorTime)
            {//to avoid flooding the network of message, we only send a notice to client when the number of plain seconds change.
                floorTime = newFloorTime;
                RpcUpdateCountdown(floorTime);
            }
        }
    }


    [ClientRpc]
    public void RpcUpdateCountdown(int countdown)
    {
        // Zero arrives once less than one second remains. Any value at or below zero starts the
        // game.
        if (countdown <= 0)
        {
            StartGame();

            PlayerCanvas.canvas.HideCountdownScreen();
        }
        if (countdown > 0)
        {
            GetComponent<Player>().RandomHurdle();

        }
    }
}
