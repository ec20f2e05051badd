/*
 * Holds the UI slots for one creator card (avatar image, name, position and contact texts) and a
 * list of AboutComponent entries, each of which carries those same four values as properties.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AboutCreator : MonoBehaviour
{
    public Image avatar;
    public Text fullName;
    public Text position;
    public Text contact;

    public List<AboutComponent> creators; 
}

public class AboutComponent : MonoBehaviour
{

    AboutComponent(Image img, string name, string pos, string cont)
    {
        avatar = img;
        fullName = name;
        position = pos;
        contact = cont;
    }

    public Image avatar { get; set; }
    public string fullName { get; set; }
    public string position { get; set; }
    public string contact { get; set; }
}
