/*
 * Holds a plane's paint scheme: two map texture ids, a list of decal ids and a list of colors, all
 * serializable by Unity. CopyFrom makes an independent copy with exactly six decals. GetSaveString
 * and LoadFromString write and read a comma-separated text form in which each color is eight hex
 * digits in RRGGBBAA order.
 */
using UnityEngine;

[System.Serializable]
public class Decal
{
    public int id;

    public void CopyFrom(Decal d)
    {
        id = d.id;
    }

}


[System.Serializable]
public class PlaneColorSetup
{
    public int texAid, texBid;

    public Decal[] decals;

    public Color[] colors;

    public void CopyFrom(PlaneColorSetup s)
    {
        texAid = s.texAid;
        texBid = s.texBid;

        int i;

        int n = 6;
        decals = new Decal[n];

        // Six decal slots are always made. Slots beyond the source's length keep id 0, and extra
        // source decals are dropped.
        for(i=0;i<n;i++)
        {
            decals[i] = new Decal();
            decals[i].id = 0;

            if(i<s.decals.Length)
            {
                decals[i].CopyFrom(s.decals[i]);
            }
        }

        int c = s.colors.Length;
        colors = new Color[c];

        for(i=0;i<c;i++)
        {
            colors[i] = new Color();

            colors[i].r = s.colors[i].r;
            colors[i].g = s.colors[i].g;
            colors[i].b = s.colors[i].b;
            colors[i].a = s.colors[i].a;
        }
    }

    /// <summary>
    /// Field order is texAid, texBid, decal count, the decal ids, color count, then the colors,
    /// each followed by a comma. Two decals 4 and 0 and one white color give
    /// "1,2,2,4,0,1,FFFFFFFF,".
    /// </summary>
    public string GetSaveString()
    {
        int i;

        string s="";

        s += texAid+",";
        s += texBid+",";

        // A null array is written as count 0, so the reader still finds the next count in place.
        if(decals==null)
        {
            s += "0,";
        }
        else
        {
            s += decals.Length+",";

            for(i=0;i<decals.Length;i++)
            {
                s += decals[i].id+",";
            }
        }

        if(colors==null)
        {
            s += "0,";
        }
        else
        {
            s += colors.Length+",";

            for(i=0;i<colors.Length;i++)
            {
                s += RGBA2Hex(colors[i])+",";
            }
        }

        return s;
    }

    /// <summary>
    /// Reads fields in save order, with c as the running index. The trailing comma leaves an empty
    /// last entry that is never read. When a count is 0 the existing array is left as it is.
    /// </summary>
    public void LoadFromString(string s)
    {
        string[] ss = s.Split(',');

        texAid = int.Parse(ss[0]);
        texBid = int.Parse(ss[1]);

        int count, i;
        int c=3;

        count = int.Parse(ss[2]);

        if(count>0)
        {
            decals = new Decal[count];

            for(i=0;i<count;i++)
            {
                decals[i] = new Decal();
                decals[i].id = int.Parse(ss[c++]);
            }
        }

        count = int.Parse(ss[c++]);

        if(count>0)
        {
            colors = new Color[count];

            for(i=0;i<count;i++)
            {
                colors[i] = Hex2RGBA(ss[c++]);
            }
        }

    }

    /// <summary>
    /// decim must be 0 to 15.
    /// </summary>
    public string GetHex(int decim)
    {
        string HexChars ="0123456789ABCDEF";
        return ""+HexChars[decim];
    }

    /// <summary>
    /// Matches only '1' to '9' and uppercase 'A' to 'F'; '0' and any other character give 0.
    /// </summary>
    public int HexToInt(char hexChar)
    {
        string i = ""+hexChar;
        int result=0;
            switch (i)
            {
            case "1":
                result=1;
                break;
            case "2":
                result=2;
                break;
            case "3":
                result=3;
                break;
            case "4":
                result=4;
                break;
            case "5":
                result=5;
                break;
            case "6":
                result=6;
                break;
            case "7":
                result=7;
                break;
            case "8":
                result=8;
                break;
            case "9":
                result=9;
                break;
            case "A":
                result=10;
                break;
            case "B":
                result=11;
                break;
            case "C":
                result=12;
                break;
            case "D":
                result=13;
                break;
            case "E":
                result=14;
                break;
            case "F":


                result=15;
                break;
            }
        return result;
    }

    private string RGBA2Hex(Color color)
    {
        // Channels in 0 to 1 are truncated to 0 to 255, so 0.5 becomes 127 and is written 7F.
        int r =(int)(color.r *255f);
        int g =(int)(color.g *255f);
        int b =(int)(color.b *255f);
        int a =(int)(color.a *255f);

        string hexR1 = GetHex((int)Mathf.Floor(r/16)); 
        string hexR2 = GetHex((int)Mathf.Round(r%16)); 

        string hexG1 = GetHex((int)Mathf.Floor(g/16)); 
        string hexG2 = GetHex((int)Mathf.Round(g%16)); 

        string hexB1 = GetHex((int)Mathf.Floor(b/16)); 
        string hexB2 = GetHex((int)Mathf.Round(b%16)); 

        string hexA1 = GetHex((int)Mathf.Round(a/16)); 
        string hexA2 = GetHex((int)Mathf.Round(a%16)); 

        string temp = hexR1+hexR2+hexG1+hexG2+hexB1+hexB2+hexA1+hexA2;

        return temp;
    } 

    private Color Hex2RGBA(string color)
    {
        Color c = new Color();

        // Each pair is the high digit times 16 plus the low digit, over 255, so "7F" gives
        // 127/255.
        c.r = (HexToInt(color[1]) + HexToInt(color[0]) * 16.0f) / 255.0f;
        c.g = (HexToInt(color[3]) + HexToInt(color[2]) * 16.0f) / 255.0f;
        c.b = (HexToInt(color[5]) + HexToInt(color[4]) * 16.0f) / 255.0f;
        c.a = (HexToInt(color[7]) + HexToInt(color[6]) * 16.0f) / 255.0f;

        return c;
    }
}
