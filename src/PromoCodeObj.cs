using System;

/// <summary>
/// One entry of the online promo-code list; JsonUtility fills the fields by name.
/// </summary>
[Serializable]
public class PromoCodeObj
{
    public string code;
    public int gold;
}
