/*
 * Fills a pilot card and handles its click in one of three modes: 0 assigns, 1 trains, 2 recruits.
 * SetMode must be called before SetPilot, which chooses the button label, skill bars, price and
 * status text by mode. In recruit mode, Click charges gold and checks barracks room before adding
 * the pilot. In assign mode, it moves a pilot who is not wounded into the seat stored in
 * PilotsInPlane.seat, refreshes the card and sends the parent window back.
 */
using UnityEngine;

public class PilotInfoTag : MonoBehaviour 
{
    public TextMesh tmN, tmA;

    public Renderer[] progress;

    public TextMesh tmP, tmB;

    void Awake()
    {
        // Bar spacing is taken from the scene positions of the first two bars, so progress needs
        // at least two entries.
        progressDx = progress[1].transform.localPosition.x - progress[0].transform.localPosition.x;
        progressX = progress[0].transform.localPosition.x;
    }

    public void SetParentWnd(MenuPilots _parentWnd)
    {
        parentWnd = _parentWnd;
    }

    public void SetMode(int m)
    {
        mode = m;
        tmP.gameObject.SetActive(mode==2);
    }

    public void SetPilot(Pilot p)
    {
        if(mode==0)
        {
            tmB.text = Trl.Get("tAssign");
        }
        if(mode==1)
        {
            tmB.text = Trl.Get("tTrainPilot");
        }
        if(mode==2)
        {
            tmB.text = Trl.Get("tRecruit");
        }


        pilot = p;
        ePilotState state = pilot.GetState();

        GetComponent<Renderer>().material = p.GetMaterial();

        int i;

        i = 4;

        int n = 0;
        // Skills are read from index 3 down to 0; bars of nonzero skills are packed from bar 0's
        // first position with no gaps.
        while(i-->0)
        {
            int v = pilot.skills[i];

            if(v>0)
            {
                progress[i].gameObject.SetActive(true);

                // Bar opacity grows with the skill value: 3 gives alpha 0.6 and 5 gives full
                // opacity.
                progress[i].material.SetColor("_Color",new Color(0,1,0,v*0.2f));

                Vector3 p1 = progress[i].transform.localPosition;

                p1.x = progressX + n*progressDx;

                progress[i].transform.localPosition = p1;

                n++;
            }
            else
            {
                progress[i].gameObject.SetActive(false);
            }
        }

        

        tmP.text = ""+pilot.RecruitPrice();
        tmN.text = pilot.GetName();
        tmN.gameObject.SendMessage("TextChanged");

        
            
        // Recruits get no status line; the name turns gold and the state colors below are skipped.
        if(mode==2)//RECRUIT
        {
            tmA.text = "";
            tmN.color = new Color(1,0.9f,0.5f,1);
            return;
        }

        i = (int)state;

        // A seated pilot shows the short name of the plane that holds it, or nothing if no such
        // plane is found.
        if(state==ePilotState.inPlane)
        {

            PlayerPlane plane = Player.GetPlayerPlaneWithPilot(pilot);
            if(plane !=null)
                    tmA.text = plane.GetNameShort();
            else
            {
            tmA.text = "";
            }

        }
        else
        {
            // Every other state uses a translation key built from the state number, for example
            // tPilotState_2.
            tmA.text = Trl.Get("tPilotState_"+i);
        }

        tmA.gameObject.SendMessage("TextChanged");

        Color c;

        switch(state)
        {
        case ePilotState.wounded:
            c = new Color(1,0.8f,0.8f,1);
            break;

        case ePilotState.ready:
            c = new Color(0.7f,1,0.7f,1);
            break;

        default:
            c = new Color(1,1,1,1);
            break;
        }

        tmN.color = c;
        tmA.color = c;
    }

    public void Click()
    {
        if(mode==2)
        {
            int price = pilot.RecruitPrice();

			// At tutorial step 57 a missing price is granted first, so this recruit passes the
			// gold check.
			if(Player.GetGold()<price && Tutorial.GetStep()==57)
				Player.AddGold(price);

            if(Player.GetGold()<price)
            {
                Radio.MessageBase("NotEnoughGold");
                MessageBox.ShowGoldInApp(Trl.Get("t_NotEnoughGold"));
                return;
            }

            // Capacity is the barracks level times pilotsInBarrack; with 2 and 5, an eleventh pilot
            // is refused.
            if(Player.GetPilotsCount()>=Player.structures[(int)eBuilding.barracks]*Player.pilotsInBarrack)
            {
                Radio.MessageBase("NotEnoughBarracks");
                MessageBox.Show(Trl.Get("t_NotEnoughBarracks"));
                return;
            }

            Player.AddGold(-price);
            Player.AddPilot(pilot);

            Radio.Message(eRadio.pilotRecruited);

            parentWnd.RemovePilot(pilot);
            return;
        }

        if(mode==1)//TRAINING
        {
            TrainButton.pilot = pilot;

            parentWnd.StartTraining(pilot);
            return;
        }

        ePilotState state = pilot.GetState();

        // Wounded pilots cannot be assigned, so the click does nothing.
        if(state==ePilotState.wounded)
        {
            return;
        }

        // The pilot leaves any plane it is in before it is placed in the chosen seat. The seat
        // stores the pilot's index in the player's list.
        pilot.RemoveFromPlane();
        PlayerPlanes.playerPlane.SetPilot(PilotsInPlane.seat,Player.GetPilotIndex(pilot));

        // Refreshes this card so its status shows the new plane.
        SetPilot(pilot);

        Radio.Message(eRadio.pilotAssignedToPlane);

        PlayerPlanes.PrintState();
        
        parentWnd.UpdatePilotsList(false);
        parentWnd.GoBack();
    }

    private Pilot pilot;
    private int mode;

    MenuPilots parentWnd;

    private float progressDx;
    private float progressX;
}
