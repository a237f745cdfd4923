/*
 * Lists the planes from PlaneSteering as a column of tags cloned from a hidden template. Building
 * waits for ten Update calls, and the tenth builds the list. After that, each OnEnable rebuilds
 * it. Each build destroys the old tags, places the new ones 2.2 times MUI_data.scale apart and
 * sizes the scroll area to fit.
 */
using UnityEngine;

public class PlanesList : MonoBehaviour 
{
    public GameObject planeTag;

    private GameObject[] buttons;

    private bool ready;
    private int stepsToBeReady;

    public void Start()
    {
        planeTag.SetActive(false);
        ready = false;
        stepsToBeReady = 10;
    }

    private void Update()
    {
        if(stepsToBeReady>0)
        {
            stepsToBeReady--;

            if(stepsToBeReady==0)
            {
                ready = true;
                BuildButtons();
            }
        }
    }

    public void OnEnable()
    {
        Radio.Message(eRadio.readyForOrders);

        BuildButtons(); 
    }

    public void BuildButtons()
    {
        if(!ready)
        {
            return;
        }

        if(buttons!=null)
        {
            foreach(GameObject b in buttons)
            {
                if(b!=null)
                {
                    Destroy(b);
                }
            }            
        }

        PlaneBody[] planes = PlaneSteering.GetPlanes();

        buttons = new GameObject[planes.Length];

        planeTag.SetActive(true);

        int c=0;

        // Null planes leave a null slot in buttons but no gap on screen, since c counts only
        // placed tags.
        for(int i=0;i<planes.Length;i++)
        {
            PlaneBody p = planes[i];

            if(p==null)
                continue;

            buttons[i] = (GameObject)Instantiate(planeTag, planeTag.transform.position+new Vector3(0,-c,0)*2.2f*MUI_data.scale, planeTag.transform.rotation);

            c++;

            Vector3 v = buttons[i].transform.localScale;
            
            // The scale is kept across reparenting so each clone keeps the template's size.
            buttons[i].transform.parent = planeTag.transform.parent;

            buttons[i].transform.localScale = v;

            buttons[i].SendMessage("SetPlane",p);
        }

        // Up to four slots need no scrolling, and each extra slot adds 2.5, so 6 slots give 5.
        // Null slots count too.
        float siz = Mathf.Max(0,(buttons.Length-4)*2.5f);

        MUI_Scroll scr = GetComponentInChildren<MUI_Scroll>();

        if(scr!=null)
        {
            scr.SetSize(new Vector2(0,siz));
            scr.SetOffset(new Vector2(0,siz/2));
            scr.ResetScroll();
        }

        planeTag.SetActive(false);
    }
}
