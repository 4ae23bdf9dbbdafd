using UnityEngine;
using UnityEngine.Advertisements;

public class AdsCallerManager : MonoBehaviour
{
    public static AdsCallerManager Instance;

    // Awake runs as the game creates this object, so Instance is set before any level calls it.
    void Awake()
    {
        Instance = this;
    }

    public void PauseAdCall()
    {
        Advertisement.Show("pause");
    }

    public void LevelFailedAdCall()
    {
        Advertisement.Show("level_failed");
    }

    public void LevelCompleteAdCall()
    {
        Advertisement.Show("level_complete");
    }
}
