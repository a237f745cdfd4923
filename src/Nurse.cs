/*
 * Once the tutorial step reaches 100, waits for the fade-in, 1.3 seconds more, and any open
 * message box or base window, then reports wounded pilots. With the full-repair booster every
 * pilot is healed and the surgeon message is shown; otherwise a radio clip and a nurse message
 * box, singular or plural by count. GetWoundedPilotsCount counts non-null pilots that report being
 * wounded.
 */
using UnityEngine;
using System.Collections;

public class Nurse : MonoBehaviour 
{
    public void Start()
    {
        StartCoroutine(StartYielded());
    }

    public IEnumerator StartYielded()
    {
        if (Tutorial.GetStep() < 100)
            yield break;
        while (Fade.IsFadingIn())
            yield return null;
        yield return new WaitForSeconds(1.3f);
        while (MessageBox.IsOpen() || BaseMenu.IsOpenedAnyBaseWindow())
            yield return null;

        // The count is taken after all the waits, so pilots healed in the meantime are not
        // reported.
        int count = GetWoundedPilotsCount();
        if (count < 1)
            yield break;
        // The booster path heals before showing its message and returns, so the wounded messages
        // below are skipped.
        if (count > 0 && Premium.HasBooster(PremiumType.FullRepair))
        {
            Player.HealAll();
            Radio.MessageBase("NurseSurgeon");
            MessageBox.ShowNurse(Trl.Get("t_NurseSurgeon"));
            yield break;
        }

        // Exactly one wounded pilot gets the singular message, and two or more get the plural one.
        if (count == 1)
        {
            Radio.Stop();
            Radio.MessageBase("NursePilotWounded");
            MessageBox.ShowNurse(Trl.Get("t_NursePilotWounded"));
        }
        else
        {
            Radio.Stop();
            Radio.MessageBase("NursePilotsWounded");
            MessageBox.ShowNurse(Trl.Get("t_NursePilotsWounded"));
        }
    }

    public static int GetWoundedPilotsCount()
    {
        int count = 0;
        foreach (Pilot pilot in Player.pilots)
        {
            if (pilot != null && pilot.IsWounded())
                count++;
        }
        return count;
    }
}
