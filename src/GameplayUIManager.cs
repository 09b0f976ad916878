using UnityEngine;

/// <summary>
/// Sits on the runner. The start button calls StartGame, which starts the single-player run.
/// </summary>
public class GameplayUIManager : MonoBehaviour
{
    public static bool isStart;

    /// <summary>
    /// The flag is static, so it is cleared each time the run scene loads.
    /// </summary>
    void Awake()
    {
        isStart = false;
    }

    public void StartGame()
    {
        gameObject.GetComponent<Animator>().SetTrigger("StartRun");
        isStart = true;
    }
}
