/*
 * Stops game time while this object is enabled and restores normal speed when it is disabled.
 */
using UnityEngine;

public class PauseWhenActive : MonoBehaviour {

    public void OnEnable()
    {
        PauseManager.SetTimeScale(0);
    }

    public void OnDisable()
    {
        PauseManager.SetTimeScale(1);
    }
}
