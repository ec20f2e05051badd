/*
 * Runs a rate-us dialog in which the chosen star rating decides what the single main button does
 * next. The star buttons only store currStars. StarClickLogic, bound to the main button, opens the
 * store link for 4 or 5 stars. For 0 to 3 stars it switches to a feedback field and rebinds the
 * button to post the text to a web form. Both endings write PlaySessionsCount as 100000, the key
 * CountGameSession increments, and SetRateUsToStartLogic restores the stars and the original
 * binding.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class RateUsLogic : MonoBehaviour
{
    // Feedback logic
    [SerializeField] string LinkOnForms = "https://docs.google.com/forms/d/e/YOUR_FORM_ID/formResponse";

    public Button rateUs_btn;
    public TMP_Text tmpButton_text;
    public List<Button> starList;
    public Text feedback_input;
    public GameObject feedback_inputToHide;
    public GameObject starsBlockToHide;
    public string AppStoreLink;

    int currStars;
    GameManager gameManager;

    private void Awake()
    {
        gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();

        rateUs_btn.onClick.AddListener(() =>
        {
            StarClickLogic();
        });

        // starList runs from 5 stars at index 0 down to 1 star at index 4. A click disables its
        // own button and every lower rating: 3 stars at index 2 disables indices 2 to 4, leaving 4
        // and 5 stars clickable so the rating can still be raised.
        starList[0].onClick.AddListener(() => // 5 starts
        {
            currStars = 5;
            CustomAnalytics._StarRating(currStars);
            Debug.Log(currStars + " - stars");
            starList[0].interactable = false;
            starList[1].interactable = false;
            starList[2].interactable = false;
            starList[3].interactable = false;
            starList[4].interactable = false;
        });

        starList[1].onClick.AddListener(() => // 4 starts
        {
            currStars = 4;
            CustomAnalytics._StarRating(currStars);
            Debug.Log(currStars + " - stars");
            starList[1].interactable = false;
            starList[2].interactable = false;
            starList[3].interactable = false;
            starList[4].interactable = false;
        });

        starList[2].onClick.AddListener(() => // 3 starts
        {
            currStars = 3;
            CustomAnalytics._StarRating(currStars);
            Debug.Log(currStars + " - stars");
            starList[2].interactable = false;
            starList[3].interactable = false;
            starList[4].interactable = false;
        });

        starList[3].onClick.AddListener(() => // 2 starts
        {
            currStars = 2;
            CustomAnalytics._StarRating(currStars);
            Debug.Log(currStars + " - stars");
            starList[3].interactable = false;
            starList[4].interactable = false;
        });

        starList[4].onClick.AddListener(() => // 1 start
        {
            currStars = 1;
            CustomAnalytics._StarRating(currStars);
            Debug.Log(currStars + " - stars");
            starList[4].interactable = false;
        });

        // 0 - stars case is automatically goes to input field case below.
    }

    public void CountGameSession()
    {
        // The count is increased before saving, so a stored 4 becomes 5.
        int gameSessions = gameManager.serializableScript.LoadIntVariable("PlaySessionsCount");
        gameManager.serializableScript.SaveIntVariable("PlaySessionsCount", ++gameSessions);
    }

    public void SendFeedback()
    {
        // The field is read when this is called, so callers must send before they clear it.
        StartCoroutine(Post(feedback_input.text));
    }

    IEnumerator Post(string _feedback)
    {
        WWWForm form = new WWWForm();
        // The form-encoded body is posted with the WWW class, and the yield waits until the
        // request finishes.
        form.AddField("entry.40992678", _feedback); // feedback

        byte[] rawData = form.data;
        WWW www = new WWW(LinkOnForms, rawData);
        yield return www;
        // The same message, 9, is shown whether or not the request reported an error.
        if (string.IsNullOrEmpty(www.error))
        {
            QuestManagerHelper.gameManager.uiLogicScript.ShowMessageUI(9);
        }
        else
        {
            QuestManagerHelper.gameManager.uiLogicScript.ShowMessageUI(9);
        }
    }

    public void StarClickLogic()
    {
        // currStars stays 0 until a star is clicked, so pressing the button first leads to the
        // feedback path.
        switch (currStars)
        {
            case 4:
            case 5:
                gameManager.uiLogicScript.OpenURL(AppStoreLink);
                // This writes the same session count value as the feedback path below.
                gameManager.serializableScript.SaveIntVariable("PlaySessionsCount", 100000);

                // List init
                starList[0].interactable = true;
                starList[1].interactable = true;
                starList[2].interactable = true;
                starList[3].interactable = true;
                starList[4].interactable = true;

                gameManager.uiLogicScript.HideRateUsUI();
                QuestManagerHelper.gameManager.uiLogicScript.ShowMessageUI(9);

                // RemoveAllListeners drops only the listeners added from script. The button is
                // then bound to StarClickLogic again, so the dialog starts over next time.
                rateUs_btn.onClick.RemoveAllListeners();
                rateUs_btn.onClick.AddListener(() =>
                {
                    StarClickLogic();
                });

                break;
            case 0: // - This is for zero stars -
            case 1:
            case 2:
            case 3:
                tmpButton_text.text = "Send";

                // Clearing of feedback field switch
                feedback_input.text = string.Empty;
                feedback_inputToHide.SetActive(true);
                starsBlockToHide.SetActive(false);

                // Removes and sets next action for this button
                rateUs_btn.onClick.RemoveAllListeners();
                // This binding handles the second press of the same button. The text is sent
                // before SetRateUsToStartLogic clears the field; swapping those two calls would
                // post an empty string.
                rateUs_btn.onClick.AddListener(() =>
                {
                    gameManager.serializableScript.SaveIntVariable("PlaySessionsCount", 100000);
                    SendFeedback();
                    SetRateUsToStartLogic();
                    gameManager.uiLogicScript.HideRateUsUI();
                });
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Used after feedback is sent. It shows the stars, hides and empties the input, makes all five
    /// stars clickable and binds the main button back to StarClickLogic.
    /// </summary>
    public void SetRateUsToStartLogic()
    {
        // Clearing of feedback field
        feedback_input.text = string.Empty;
        feedback_inputToHide.SetActive(false);
        starsBlockToHide.SetActive(true);

        // List init
        starList[0].interactable = true;
        starList[1].interactable = true;
        starList[2].interactable = true;
        starList[3].interactable = true;
        starList[4].interactable = true;

        rateUs_btn.onClick.RemoveAllListeners();
        rateUs_btn.onClick.AddListener(() =>
        {
            StarClickLogic();
        });
    }
}
