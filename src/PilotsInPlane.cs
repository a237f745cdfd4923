/*
 * Shows one seat button for each seat of the plane displayed in the hangar and dresses filled
 * seats with the assigned pilot's material. Update watches PlayerPlanes.currentPlane and, when it
 * changes, rebuilds the buttons one frame later. The static seat and pilotType fields are written
 * by the seat buttons and read when a pilot is assigned.
 */
using UnityEngine;
using System.Collections;

public class PilotsInPlane : MonoBehaviour {

    public GameObject icon;

    public static int seat=0;
    public static ePilotSkill pilotType;

    public void Awake()
    {
        icon.SetActive(false);
    }

    public void OnEnable()
    {
        // Forgetting the last plane makes the next Update rebuild the buttons.
        plane = null;
    }

    public void Update()
    {
        if(plane==PlayerPlanes.currentPlane)
            return;

        plane = PlayerPlanes.currentPlane;

        StartCoroutine(UpdateLater());

    }

    public IEnumerator UpdateLater()
    {
        // Waits one frame before reading the plane's PlaneBody and pilots.
        yield return null;

        if(buttons!=null)
        {
            foreach(GameObject b in buttons)
            {
                Destroy(b);
            }            
        }

        if(plane==null)
        {
            yield break;
        }

        PlaneBody pb = plane.GetComponent<PlaneBody>();

        buttons = new GameObject[pb.pilotType.Length];

        icon.SetActive(true);

        for(int i=0;i<pb.pilotType.Length;i++)
        {
            // Seats form columns of five. Seat 7 lands in column 1 and row 2, offset by 2.25
            // across and -3 down, each times MUI_data.scale.
            buttons[i] = (GameObject)Instantiate(icon, icon.transform.position+new Vector3(i/5*1.5f,-(i%5),0)*1.5f*MUI_data.scale, icon.transform.rotation);
            buttons[i].SendMessage("SetSeat",i);
            buttons[i].SendMessage("SetType",pb.pilotType[i]);

            // The scale is saved and restored so reparenting does not change the clone's size.
            Vector3 v = buttons[i].transform.localScale;

            buttons[i].transform.parent = transform;

            buttons[i].transform.localScale = v;

            Pilot p = Player.GetPilot(PlayerPlanes.playerPlane.GetPilotID(i));

            // Empty seats keep the skill icon; a filled seat gets the pilot's material, and
            // SetMaterial hides the hand.
            if(p!=null)
            {
                buttons[i].SendMessage("SetMaterial",p.GetMaterial());
            }
        }

        icon.SetActive(false);
    }

    private GameObject plane;

    private GameObject[] buttons;
}
