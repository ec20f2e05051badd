/*
 * Checks a typed promo code against a list downloaded as JSON and pays out its gold. Start finds
 * the GameManager object by name, borrows its UILogic and SerializableScript, and fetches the list
 * once; each CheckPromoCode fetches it again before matching. A connectivity request runs first
 * and sets internetConnEnable, which the fetch reads after yielding on it. Rewards go into
 * GameManager's balance text, which is parsed, increased and saved.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class PromoCode : MonoBehaviour
{
    [SerializeField] string promoCodesUrl = "https://promo.example/promoCodes.json";
    public Text codeText;
    public PromoCodeColl promoCodesColl;

    UILogic UI;
    SerializableScript _Serializable;
    bool internetConnEnable;
    GameManager gameManager;

    void Start()
    {
        gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();
        UI = gameManager.uiLogicScript;
        _Serializable = gameManager.serializableScript;

        StartCoroutine(GetPromoCodeOnline());
    }

    IEnumerator GetPromoCodeOnline()
    {
        // Waiting on the nested coroutine ensures internetConnEnable is set before it is read
        // below.
        yield return StartCoroutine(CheckInternetConn());

        if (internetConnEnable)
        {
            WWW itemsData = new WWW(promoCodesUrl);

            yield return itemsData;
            string itemsDataConvertedString = Encoding.UTF8.GetString(itemsData.bytes);
            // A failed or empty download keeps the list already held.
            if (string.IsNullOrEmpty(itemsData.error) && itemsDataConvertedString != string.Empty)
            {
                yield return promoCodesColl = JsonUtility.FromJson<PromoCodeColl>(itemsDataConvertedString);
            }
        }
        else
        {
            promoCodesColl = promoCodesColl == null ? null : promoCodesColl;
        }
        yield return null;
    }

    IEnumerator CheckInternetConn()
    {
        WWW data = new WWW("http://google.com");
        // Waits until the request has finished.
        yield return data;
        // Any downloaded byte counts as a working connection; none at all counts as offline.
        if (data.bytesDownloaded > 0)
        {
            internetConnEnable = true;
            yield break;
        }
        internetConnEnable = false;
        yield break;
    }

    public void CheckPromoCode()
    {
        UI.ShowMessageUI(3);
        StartCoroutine(CheckPromoCodeCoroutine());
    }

    IEnumerator CheckPromoCodeCoroutine()
    {
        // An empty entry shows message 2 without any download.
        if (codeText.text != string.Empty)
        {
            yield return StartCoroutine(GetPromoCodeOnline());

            // A list with no entries shows message 0 instead of 2.
            if (promoCodesColl.promocodes.Count >= 1)
            {
                PromoCodeObj promo;

                yield return promo = promoCodesColl.promocodes.Find(x => x.code == codeText.text);
                // Find returns the first code equal to the entered text, or null when none is;
                // unknown codes, blanks and mismatches show message 2.
                if (promo == null || promo.code == null || promo.code == string.Empty || promo.code != codeText.text)
                {
                    UI.ShowMessageUI(2);
                    yield break;
                }

                RewardUserCode(promo);
                yield break;
            }

            UI.ShowMessageUI(0);
            yield break;
        }
        else
        {
            UI.ShowMessageUI(2);
            yield break;
        }
    }

    public void RewardUserCode(PromoCodeObj rewardObj)
    {
        // The reward needs SaveUsedPromoCode to return true and gold above 0; & evaluates both,
        // and the save call has already run by then.
        bool isActivateNow = _Serializable.SaveUsedPromoCode(rewardObj.code);

        if (isActivateNow & rewardObj.gold > 0)
        {
            UI.ShowCustomMessageUI("Reward", "You got " + rewardObj.gold + " coins!");

            // The balance lives as N-formatted text, e.g. 1,200.00 plus 50 gold becomes 1,250.00,
            // parsed and formatted with the current culture.
            gameManager.UI_Text_Balance.text = string.Format("{0:N}", System.Convert.ToDecimal(gameManager.UI_Text_Balance.text) + rewardObj.gold);
            _Serializable.Save(gameManager.UI_Text_Balance.text);

            CustomAnalytics._PromocodeDone(rewardObj.code);
        }
    }
}
