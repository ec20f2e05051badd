/*
 * JsonUtility target: a top-level promocodes array fills this list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PromoCodeColl
{
    public List<PromoCodeObj> promocodes;
}
