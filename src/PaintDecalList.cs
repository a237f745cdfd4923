/*
 * Builds a grid of paint or decal buttons for the player's current plane and writes the chosen
 * value into that plane's color setup. Setup turns an id into either a color slot or a decal
 * target. It then makes one clone of the hidden prefab per option and sends each clone its value
 * and lock state by SendMessage. PaintColor and SetDecal are called with the picked value. Both
 * first make sure the plane owns its own PlaneColorSetup, then reset plane.colorID and push the
 * setup to the model. Start must run before SetID, because SetID goes through the static instance
 * it sets.
 */
using UnityEngine;

public class PaintDecalList : MonoBehaviour 
{
    public GameObject helpText;

    public GameObject prefab;

    /// <summary>
    /// Index into the plane's color slots, or -1 when the list shows decals.
    /// </summary>
    public int colorID;

    private Color[] colors;

    /// <summary>
    /// -1 and -2 select the two plane map textures (texAid and texBid); 0 and up select an entry of
    /// the color setup's decals array.
    /// </summary>
    public int decalID;

    /// <summary>
    /// Comma-separated decal numbers per target, read at decalID+2: entry 0 for decalID -2, entry 1
    /// for -1, entry 2 onward for decal slots 0 onward.
    /// </summary>
    public string[] decals;

    private GameObject[] buttons;

    public static PaintDecalList instance;

    /// <summary>
    /// Spacing between buttons in the grid, in world units.
    /// </summary>
    public float distY=1;

    public void OnEnable()
    {
        helpText.SetActive(true);
    }

    public void OnDisable()
    {
        ClearButtons();
    }

    public void Start()
    {
        instance = this;
        prefab.SetActive(false);
    }

    public static void SetID(int id)
    {
        instance.Setup(id);
    }

    public void Setup(int id)
    {
        helpText.SetActive(false);

        colorID = -1;
        decalID = 0;

        // Ids 0 to 5 are color slots; 6 gives decalID -1 and 7 gives -2; 8 and up give decal slot
        // id-8, so id 9 edits decals[1].
        if(id<6)
        {
            colorID = id;
        }
        else if(id<8)
        {
            decalID = -(id-5);
        }
        else
        {
            decalID = id-8;
        }

        ClearButtons();

        if(buttons!=null)
        {
            foreach(GameObject item in buttons)
            {
                if(item!=null)
                {
                    Destroy(item);
                }
            }
        }

        prefab.SetActive(true);

        int count=0;
        float x=0;

        if(colorID>-1)
        {
            // Slots 0 and 1 take their colors from list A, all other slots from list B.
            if(colorID<2)
            {
                colors = ColorsList.GetListA();
            }
            else
            {
                colors = ColorsList.GetListB();
            }

            count = colors.Length;
            buttons = new GameObject[count];

            // Buttons fill two rows, with even indexes in the lower row, and x centers the
            // columns. With 8 items and distY 1, x is -2, so item 5 lands in column 2 (x 0) of the
            // upper row.
            x = -(count*distY)/4;

            // The post-decrement walks count from count-1 down to 0, so every array slot is
            // filled.
            while(count-->0)
            {
                buttons[count] = (GameObject)Instantiate(prefab,prefab.transform.position + new Vector3(x+(count/2)*distY,(count%2)*distY,0),prefab.transform.rotation);
                buttons[count].SendMessage("SetPaintColor",colors[count]);
                buttons[count].transform.parent = transform;

                // Below color editor level 2, every button with an even index is locked.
                buttons[count].SendMessage("Locked",Premium.GetColorEditorLevel()<2 && count%2<1);
            }

        }
        else
        {
            string[] names = decals[(decalID+2)].Split(',');

            count = names.Length;
            buttons = new GameObject[count];

            x = -(count*distY)/4;

            while(count-->0)
            {
                buttons[count] = (GameObject)Instantiate(prefab,prefab.transform.position + new Vector3(x+(count/2)*distY,(count%2)*distY,0),prefab.transform.rotation);

                if(decalID==-1)
                {
                    buttons[count].SendMessage("SetTextureName","PlaneMapA_");
                }
                else if(decalID==-2)
                {
                    buttons[count].SendMessage("SetTextureName","PlaneMapB_");
                }
                else
                {
                    buttons[count].SendMessage("SetTextureName","PlaneDecal_");
                }


                // For map textures (decalID below 0) the parsed number is sent negated, so "3"
                // becomes -3.
                buttons[count].SendMessage("SetDecal",(int.Parse(names[count]))*(decalID<0?-1:1));
                // Below color editor level 2, every button after the first six is locked.
                buttons[count].SendMessage("Locked",Premium.GetColorEditorLevel()<2 && count>5);
                buttons[count].transform.parent = transform;
            }
        }

        // The prefab is active only while cloning, so the clones start active while the template
        // stays hidden.
        prefab.SetActive(false);
    }

    void ClearButtons()
    {
        if(buttons!=null)
        {
            foreach(GameObject item in buttons)
            {
                if(item!=null)
                {
                    Destroy(item);
                }
            }
        }
    }

    public void PaintColor(Color c)
    {
        InitializePlaneColorSetup();

        PlayerPlane plane = PlayerPlanes.playerPlane;
        GameObject planeModel = PlayerPlanes.currentPlane;

        plane.colorSetup.colors[colorID] = c;
        // plane.colorID is reset to -1 after every edit, as InitializePlaneColorSetup also does
        // after copying the preset.
        plane.colorID = -1;

        planeModel.SendMessage("SetColorSetup",plane.colorSetup);
    }

    public void SetDecal(int d)
    {
        InitializePlaneColorSetup();

        PlayerPlane plane = PlayerPlanes.playerPlane;
        GameObject planeModel = PlayerPlanes.currentPlane;

        if(decalID==-1)
        {
            plane.colorSetup.texAid = d;
        }
        else if(decalID==-2)
        {
            plane.colorSetup.texBid = d;
        }
        else
        {
            // Decal slots 0 and up index decals directly, and CopyFrom always gives that array six
            // entries.
            plane.colorSetup.decals[decalID].id = d;
        }

        plane.colorID = -1;
        planeModel.SendMessage("SetColorSetup",plane.colorSetup);
    }

    /// <summary>
    /// Does work only while colorSetup is null. It copies the preset chosen by plane.colorID into a
    /// new PlaneColorSetup, so later edits change the copy and not the preset object.
    /// </summary>
    public void InitializePlaneColorSetup()
    {
        PlayerPlane plane = PlayerPlanes.playerPlane;

        if(plane.colorSetup!=null)
        {
            return;
        }

        PlaneColorSetup p = AirplaneMaterialManager.GetSetupByID(plane.colorID);
        plane.colorSetup = new PlaneColorSetup();
        plane.colorSetup.CopyFrom(p);

        plane.colorID = -1;
    }
}
