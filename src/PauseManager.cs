/*
 * Sets the global time scale and keeps Physics.autoSyncTransforms on only while time is stopped,
 * so transform changes made during a pause still reach physics queries.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{
    /// <summary>
    /// Last scale passed to SetTimeScale.
    /// </summary>
    private static float myTimeScale = 1;

    public static void SetTimeScale(float scale)
    {
        Time.timeScale = scale;

        myTimeScale = scale;

        if (Time.timeScale > 0)
        {
            if (Physics.autoSyncTransforms)
            {
                Physics.autoSyncTransforms = false;
            }
        }
        else
        {
            if (!Physics.autoSyncTransforms)
            {
                Physics.autoSyncTransforms = true;
            }
        }
    }

    private void Pause()
    {
        SetTimeScale(0);
    }

    private void UnPause()
    {
        SetTimeScale(1);
    }

    private void Update()
    {
        if (Time.timeScale != myTimeScale)
        {
        }
    }
}
