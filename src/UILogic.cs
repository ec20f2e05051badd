/*
 * Opens and closes the game's UI panels, the shared message popup and the big-win effect. Most
 * Show/Hide pairs turn on a dark background, set an animator bool (false to show, true to hide)
 * and flip the panel. Hides then start a coroutine that turns the background off 0.3 seconds
 * later. Messages reuse one MessageUI with head and body texts, plus a rotationObject switched on
 * with them. The big-win sequence chains coroutines to grow the body from 0.2 to full scale, hold,
 * shrink and hide, while a rotation runs as long as isRotation is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UILogic : MonoBehaviour
{
    [Header("UI elements")]
    public GameObject UI;
    public GameObject InfoUI;
    public GameObject ShopUI;
    public GameObject PromoCodeUI;
    public GameObject QuestUI;
    public GameObject StatsUI;
    public GameObject RateUsUI;
    public GameObject AboutStatsUI;
    public GameObject MessageUI;
    public GameObject BigWinUI;
    public GameObject BigWinUI_Body;
    public GameObject MainMenuUI;
    public GameObject OptionsUI;
    public GameObject AboutUI;
    public GameObject SlotAnimBackground;
    public GameObject Dark_bkgr_UI;
    public GameObject Dark_bkgr_MainMenuUI;
    public GameObject Dark_bkgr_AboutStatsUI;

    [Header("Text objs")]
    public Text HeadMessageUI;
    public Text BodyMessageUI;

    [Tooltip("Available stat points")]
    public Text AvailableStatPt_txt; //Это текст значений свободных очков

    public InputField PromoCodeInput;

    public InputField EmailPromoCodeInput;
  

    [Header("Animator objs")]
    public Animator infoUI_anim;
    public Animator mainMenu_anim;
    public Animator darkBkgrMainMenu_anim;
    public Animator darkBkgrAboutStats_anim;

    [Header("Rotation objs")]
    public Transform rotationObject;
    public Transform rotationBigWinObj;

    [Header("Other objs")]
    [Range(0f, 5f)]
    public float speed_Rotation;
    [Range(0f, 5f)]
    public float speed_Scaling;
    public Blinker BlinkerObj;
    public TimeChecker timeChecker;


    /// <summary>
    /// Shared by every RotateAngle loop started here: clearing it ends all of them at their next
    /// 0.05-second step, not only the loop for one Transform.
    /// </summary>
    private bool isRotation;

    void Awake()
    {
        //UI Scriptable activate state
        UI.SetActive(true); // Get UI object

        // Switching each panel on and then off during load lets Unity run Awake and OnEnable on
        // its components once, provided the panel is active in the hierarchy at that moment, and
        // leaves it hidden.
        ShopUI.SetActive(true); // Get ShopUI object at loading
        ShopUI.SetActive(false); // and put her to the sleep

        PromoCodeUI.SetActive(true); // Get PromoCodeUI object at loading
        PromoCodeUI.SetActive(false); // and put her to the sleep

        StatsUI.SetActive(true); // Get StatsUI object at loading
        StatsUI.SetActive(false); // and put her to the sleep

        QuestUI.SetActive(true);
        QuestUI.SetActive(false);

        InfoUI.SetActive(true);

        InfoUI.SetActive(false);

        // UI ends inactive after loading; HideMainMenuUI is what turns it back on.
        UI.SetActive(false);
    }

    /// <summary>
    /// The background stays on while the animator plays the hide transition, and WaitHide turns it
    /// off 0.3 seconds later. InfoUI itself deactivates immediately, because StartCoroutine returns
    /// at the coroutine's first yield.
    /// </summary>
    public void HideInfoUI()
    {
        Dark_bkgr_UI.SetActive(true);
        // infoUI_anim is set by every panel here that uses Dark_bkgr_UI, not only by InfoUI: true
        // on hide, false on show.
        infoUI_anim.SetBool("isShowInfo", true);
        StartCoroutine(WaitHide(0.3f));
        InfoUI.SetActive(false);    
    }

    public void ShowInfoUI()
    {
        Dark_bkgr_UI.SetActive(true);
        infoUI_anim.SetBool("isShowInfo", false);
        StartCoroutine(WaitShow(0.3f));
        InfoUI.SetActive(true);
        CustomAnalytics._InfoOpen();
    }

    public void HideShopUI()
    {
        Dark_bkgr_UI.SetActive(true);
        infoUI_anim.SetBool("isShowInfo", true);
        StartCoroutine(WaitHide(0.3f));
        ShopUI.SetActive(false);    
    }

    public void ShowShopUI()
    {
        Dark_bkgr_UI.SetActive(true);
        infoUI_anim.SetBool("isShowInfo", false);
        StartCoroutine(WaitShow(0.3f));
        ShopUI.SetActive(true);
        CustomAnalytics._ShopOpen();
    }

    public void HidePromoCodeUI()
    {
        // Both inputs are cleared on close so the next opening starts empty.
        PromoCodeInput.text = string.Empty;
        EmailPromoCodeInput.text = string.Empty;
        Dark_bkgr_UI.SetActive(true);
        infoUI_anim.SetBool("isShowInfo", true);
        StartCoroutine(WaitHide(0.3f));
        PromoCodeUI.SetActive(false);
    }

    public void ShowPromoCodeUI()
    {
        Dark_bkgr_UI.SetActive(true);
        infoUI_anim.SetBool("isShowInfo", false);
        StartCoroutine(WaitShow(0.3f));
        PromoCodeUI.SetActive(true);
        Debug.Log("Check enter trigger");
        // EnterTrigger counts welcome showings. A stored value below 1 is raised by one and the
        // welcome message opens over the panel; once it reads 1 or more, later openings skip it.
        if (QuestManagerHelper.gameManager.serializableScript.LoadIntVariable("EnterTrigger") < 1)
        {
            QuestManagerHelper.gameManager.serializableScript.SaveIntVariable("EnterTrigger", QuestManagerHelper.gameManager.serializableScript.LoadIntVariable("EnterTrigger") + 1);
            ShowWelcomeMessage();
        }
    }

    public void HideQuestUI()
    {
        Dark_bkgr_UI.SetActive(true);
        infoUI_anim.SetBool("isShowInfo", true);
        StartCoroutine(WaitHide(0.3f));
        QuestUI.SetActive(false);
    }

    public void ShowQuestUI()
    {
        Dark_bkgr_UI.SetActive(true);
        infoUI_anim.SetBool("isShowInfo", false);
        StartCoroutine(WaitShow(0.3f));
        QuestUI.SetActive(true);
    }

    public void HideStatsUI()
    {
        Dark_bkgr_UI.SetActive(true);
        infoUI_anim.SetBool("isShowInfo", true);
        StartCoroutine(WaitHide(0.3f));
        StatsUI.SetActive(false);
    }

    public void ShowStatsUI()
    {
        Dark_bkgr_UI.SetActive(true);
        infoUI_anim.SetBool("isShowInfo", false);
        StartCoroutine(WaitShow(0.3f));
        StatsUI.SetActive(true);
    }

    public void HideAboutStatsUI()
    {
        Dark_bkgr_AboutStatsUI.SetActive(true);
        darkBkgrAboutStats_anim.SetBool("isShowAboutStat", true);
        // Uses its own background and animator bool, and WaitHideObject turns that background off
        // after 0.3 seconds instead of Dark_bkgr_UI.
        StartCoroutine(WaitHideObject(0.3f, Dark_bkgr_AboutStatsUI));
        AboutStatsUI.SetActive(false);
    }

    public void ShowAboutStatsUI()
    {
        Dark_bkgr_AboutStatsUI.SetActive(true);
        darkBkgrAboutStats_anim.SetBool("isShowAboutStat", false);
        StartCoroutine(WaitShow(0.3f));
        AboutStatsUI.SetActive(true);
    }

    public void ShowGetMoreStatsUI()
    {
        // Swaps panels directly, with no background, animator or delay changes, and still counts
        // as a shop opening for analytics.
        StatsUI.SetActive(false);
        ShopUI.SetActive(true);
        CustomAnalytics._ShopOpen();
    }

    public void HideRateUsUI()
    {
        Dark_bkgr_UI.SetActive(true);
        infoUI_anim.SetBool("isShowInfo", true);
        StartCoroutine(WaitHide(0.3f));
        RateUsUI.SetActive(false);
    }

    public void ShowRateUsUI()
    {
        Dark_bkgr_UI.SetActive(true);
        infoUI_anim.SetBool("isShowInfo", false);
        StartCoroutine(WaitShow(0.3f));
        RateUsUI.SetActive(true);
    }

    public void HideMainMenuUI()
    {
        // This pair keeps UI and MainMenuUI in opposite states.
        UI.SetActive(true);
        MainMenuUI.SetActive(false);
    }

    public void ShowMainMenuUI()
    {
        MainMenuUI.SetActive(true);
        // Rainbow2 runs as a coroutine owned by this component, so it stops if this object is
        // disabled or destroyed.
        StartCoroutine(BlinkerObj.Rainbow2());
        UI.SetActive(false);
    }

    public void HideOptionsUI()
    {
        Dark_bkgr_MainMenuUI.SetActive(true);
        darkBkgrMainMenu_anim.SetBool("isShowInfo", true);
        // WaitHideObject targets Dark_bkgr_MainMenuUI, since WaitHide only turns off Dark_bkgr_UI.
        StartCoroutine(WaitHideObject(0.3f, Dark_bkgr_MainMenuUI));
        OptionsUI.SetActive(false);
    }

    public void ShowOptionsUI()
    {
        Dark_bkgr_MainMenuUI.SetActive(true);
        darkBkgrMainMenu_anim.SetBool("isShowInfo", false);
        StartCoroutine(WaitShow(0.3f));
        OptionsUI.SetActive(true);
    }

    public void HideAboutUI()
    {
        Dark_bkgr_MainMenuUI.SetActive(true);
        darkBkgrMainMenu_anim.SetBool("isShowInfo", true);
        StartCoroutine(WaitHideObject(0.3f, Dark_bkgr_MainMenuUI));
        AboutUI.SetActive(false);
    }

    public void ShowAboutUI()
    {
        Dark_bkgr_MainMenuUI.SetActive(true);
        darkBkgrMainMenu_anim.SetBool("isShowInfo", false);
        StartCoroutine(WaitShow(0.3f));
        AboutUI.SetActive(true);
    }

    public void HideSlotAnimItem()
    {
        SlotAnimBackground.SetActive(false);
    }

    public void ShowSlotAnimItem()
    {
        SlotAnimBackground.SetActive(true);
    }

    /// <summary>
    /// Codes 0, 2 to 9 and 11 fill the shared message texts and activate rotationObject, and code 1
    /// starts the big-win sequence. Any other code, such as 10, keeps the previous texts. MessageUI
    /// is shown after every code, code 1 included.
    /// </summary>
    public void ShowMessageUI(int messageType)
    {
        switch (messageType)
        {
            case 0:
                if (!rotationObject.gameObject.activeInHierarchy)
                {
                    rotationObject.gameObject.SetActive(true); 
                }
                HeadMessageUI.text = "ERROR!";
                BodyMessageUI.text = "Sorry internet connection not found";                
                break;
            case 1:
                ShowtimeBigWinUI();
                break;
            case 2:
                if (!rotationObject.gameObject.activeInHierarchy)
                {
                    rotationObject.gameObject.SetActive(true);
                }
                HeadMessageUI.text = "ERROR!";
                BodyMessageUI.text = "Unregistered coupon";                
                break;
            case 3:
                if (!rotationObject.gameObject.activeInHierarchy)
                {
                    rotationObject.gameObject.SetActive(true);
                }
                // For example, code 3 shows "Loading" with rotationObject active until
                // HideMessageUI.
                HeadMessageUI.text = "Loading";
                BodyMessageUI.text = "Please wait a moment...";                
                break;
            case 4:
                if (!rotationObject.gameObject.activeInHierarchy)
                {
                    rotationObject.gameObject.SetActive(true);
                }
                HeadMessageUI.text = "Sorry";
                BodyMessageUI.text = "This coupon already used";
                break;
            case 5:
                if (!rotationObject.gameObject.activeInHierarchy)
                {
                    rotationObject.gameObject.SetActive(true);
                }
                HeadMessageUI.text = "LEVEL UP!";
                BodyMessageUI.text = "Cogradulations! Bonus coins was added!";
                break;
            case 6:
                if (!rotationObject.gameObject.activeInHierarchy)
                {
                    rotationObject.gameObject.SetActive(true);
                }
                HeadMessageUI.text = "Sorry";
                BodyMessageUI.text = "Something wrong. Try again!";
                break;
            case 7:
                if (!rotationObject.gameObject.activeInHierarchy)
                {
                    rotationObject.gameObject.SetActive(true);
                }
                HeadMessageUI.text = "Well done";
                BodyMessageUI.text = "Thanks for Subscribing!";
                break;
            case 8:
                if (!rotationObject.gameObject.activeInHierarchy)
                {
                    rotationObject.gameObject.SetActive(true);
                }
                HeadMessageUI.text = "Sorry";
                BodyMessageUI.text = "This email address is not valid";
                break;
            case 9:
                if (!rotationObject.gameObject.activeInHierarchy)
                {
                    rotationObject.gameObject.SetActive(true);
                }
                HeadMessageUI.text = "Well done";
                BodyMessageUI.text = "Thank you so much!";
                break;
            case 11:
                if (!rotationObject.gameObject.activeInHierarchy)
                {
                    rotationObject.gameObject.SetActive(true);
                }
                HeadMessageUI.text = "TEST";
                // The time string is fetched through TimeChecker at the moment the message is
                // built.
                BodyMessageUI.text = "Current time : " + timeChecker.ShowTimeString();
                break;
        }
        StartCoroutine(WaitShow(0.3f));
        MessageUI.SetActive(true); 
    }

    /// <summary>
    /// Opens the popup at once, without an animator or a wait; the ad reward and the welcome
    /// message use it with their own texts.
    /// </summary>
    public void ShowCustomMessageUI(string headMessage, string bodyMessage)
    {
        if (!rotationObject.gameObject.activeInHierarchy)
        {
            rotationObject.gameObject.SetActive(true);
        }
        BodyMessageUI.text = bodyMessage;
        HeadMessageUI.text = headMessage;
        MessageUI.SetActive(true);
    }

    public void ShowtimeBigWinUI()
    {
        StartCoroutine(BigWinShowtime());
    }

    public void ShowBigWin()
    {
        Dark_bkgr_UI.SetActive(true);
        infoUI_anim.SetBool("isShowInfo", false);
        // Starts the RotateAngle loop on rotationBigWinObj; HideBigWin clears the shared flag that
        // ends it.
        ShowRotationEffect(rotationBigWinObj);
        // Order matters: ScaleGrowObject sets the body to 0.2 scale before its first yield, so the
        // body is already small when it is activated below.
        StartCoroutine(ScaleGrowObject(BigWinUI_Body));
        BigWinUI.SetActive(true);
        BigWinUI_Body.SetActive(true);
    }

    public void HideBigWin()
    {
        Dark_bkgr_UI.SetActive(true);
        infoUI_anim.SetBool("isShowInfo", true);
        StartCoroutine(WaitHide(0.3f));
        HideRotationEffect(rotationBigWinObj);
        BigWinUI_Body.SetActive(false);
        BigWinUI.SetActive(false);
    }

    public void ShowWelcomeMessage()
    {
        // The popup opens immediately; the WaitShow coroutines started around it do not delay the
        // following lines.
        StartCoroutine(WaitShow(0.3f));
        if (!rotationObject.gameObject.activeInHierarchy)
        {
            rotationObject.gameObject.SetActive(true);
        }
        StartCoroutine(WaitShow(0.3f));
        ShowCustomMessageUI("Get your bonus!", "Enter this promo code to get your bonus :\nWELCOME");
    }



    public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }

    public void HideMessageUI()
    {
        // The rotation object is turned off with the popup, and every path that opens the popup
        // turns it back on.
        rotationObject.gameObject.SetActive(false);
        MessageUI.SetActive(false);
    }

    public void ShowRotationEffect(Transform rotationObj)
    {
        isRotation = true;
        StartCoroutine(RotateAngle(rotationObj));
    }

    public void HideRotationEffect(Transform rotationObj)
    {
        // Clearing the flag is what ends the loop: RotateAngle checks isRotation before each
        // 1-degree step.
        isRotation = false;
        StopCoroutine(RotateAngle(rotationObj));
    }

    IEnumerator WaitShow(float second)
    {
        yield return new WaitForSeconds(second);
    }

    IEnumerator WaitHide(float second)
    {
        yield return new WaitForSeconds(second);
        // Runs 0.3 seconds after the hide call, by which time the panel is already off.
        Dark_bkgr_UI.SetActive(false);

    }

    IEnumerator WaitHideObject(float second, GameObject objForHide)
    {
        yield return new WaitForSeconds(second);
        objForHide.SetActive(false);
    }

    /// <summary>
    /// Turns 1 degree every 0.05 seconds of scaled time, about 20 degrees per second, so a full
    /// turn takes about 18 seconds; it stalls while Time.timeScale is 0.
    /// </summary>
    IEnumerator RotateAngle(Transform rotationObj)
    {
        while (isRotation)
        {
            rotationObj.Rotate(Vector3.forward, 1f);
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// t grows by deltaTime / speed_Scaling, so the grow lasts about speed_Scaling seconds; 0.5
    /// gives roughly 30 frames at 60 fps. With speed_Scaling 0 the step is infinite and the loop
    /// ends after one frame.
    /// </summary>
    IEnumerator ScaleGrowObject(GameObject objForScale)
    {
        Vector3 actualScale = new Vector3(0.2f, 0.2f, 0.2f);
        Vector3 targetScale = Vector3.one;
        float t = 0;
   
        // The loop stops before t reaches 1, so full scale is set after it.
        while (t < 1f)
        {    
            objForScale.transform.localScale = Vector3.Lerp(actualScale, targetScale, t);
            yield return null;
            t += Time.deltaTime / speed_Scaling;
        }
        objForScale.transform.localScale = targetScale;
    }

    IEnumerator ScaleFallObject(GameObject objForScale)
    {
        // Shrinks from whatever scale the body has now, over about speed_Scaling seconds, and ends
        // on the last value set while t was below 1.
        Vector3 actualScale = objForScale.transform.localScale;
        Vector3 targetScale = new Vector3(0.2f, 0.2f, 0.2f);
        float t = 0f;

        while (t < 1f)
        {
            objForScale.transform.localScale = Vector3.Lerp(actualScale, targetScale, t);
            yield return null;
            t += Time.deltaTime / speed_Scaling;
        }
    }

    /// <summary>
    /// Timeline with speed_Scaling 1: the body grows for about 1 second, starts shrinking 3 seconds
    /// after the start, and is hidden at about 4 seconds. All waits use scaled time, so a timeScale
    /// of 0 from AdShowtime's pause stalls the sequence.
    /// </summary>
    IEnumerator BigWinShowtime()
    {
        ShowBigWin();
        yield return new WaitForSeconds(3f);
        StartCoroutine(ScaleFallObject(BigWinUI_Body));
        // Waiting speed_Scaling seconds lets the shrink, which lasts about as long, finish before
        // HideBigWin deactivates the body.
        yield return new WaitForSeconds(speed_Scaling);
        HideBigWin();
        yield return null;
    }
}
