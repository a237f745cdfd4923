/*
 * Seat button that shows a pilot skill icon. A click stores its seat and skill in the static
 * fields of PilotsInPlane for the next pilot assignment.
 */
using UnityEngine;

public class PilotButton : MonoBehaviour 
{
    public Renderer icon;

    public GameObject hand;

    public void SetType(ePilotSkill s)
    {
        int i = (int)s;
        // The icon sheet holds four rows of height 0.25 in reverse order: skill 0 uses offset 0.75
        // and skill 3 uses offset 0.
        i = 3-i;
        icon.material.mainTextureOffset = new Vector2(0,i*0.25f);
        pilotType = s;

        hand.SetActive(true);
    }

    public void SetSeat(int s)
    {
        seat = s;
    }

    public void SetMaterial(Material m)
    {
        GetComponent<Renderer>().material = m;
        hand.SetActive(false);
    }

    public void Click()
    {
        PilotsInPlane.seat = seat;
        PilotsInPlane.pilotType = pilotType;
    }

    private int seat;
    private ePilotSkill pilotType;
}
