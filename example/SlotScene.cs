/*
 * Builds the slot game scene in code. One Game Manager object carries the game components,
 * alongside the reel objects, the game UI root with its panels, the message and big-win pop-ups
 * and the main menu. Components are wired by direct field assignment, by SceneBuilder.Set for
 * fields that may not be public, and by FillFields for the quest and stat controls. Buttons are
 * bound to component methods in the order their listeners run.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

/// <summary>
/// The slot game scene (build index 0). Objects the scripts look up keep those names; the others
/// are named after the inspector field they fill, or after what a button does.
/// </summary>
public static class SlotScene
{
    /// <summary>
    /// Where the promo-code list and the feedback form are served: stubs/WebServer on this machine.
    /// </summary>
    public static string WebServer = "http://127.0.0.1:8080";

    public static void Build()
    {
        // SlotAnimLogic_v2 and StatsLogic find this object with GameObject.Find under the name
        // Game Manager, so the name must stay.
        var managerObj = Obj("Game Manager");
        var gm = managerObj.AddComponent<GameManager>();
        var save = managerObj.AddComponent<SerializableScript>();
        var deck = managerObj.AddComponent<DeckScript>();
        var slotAnim = managerObj.AddComponent<SlotAnimLogic_v2>();
        managerObj.AddComponent<CustomAnalytics>();
        var audio = managerObj.AddComponent<AudioController>();
        var quests = managerObj.AddComponent<QuestsLogic>();
        var stats = managerObj.AddComponent<StatsLogic>();
        var promo = managerObj.AddComponent<PromoCode>();
        var rateUs = managerObj.AddComponent<RateUsLogic>();
        var ads = managerObj.AddComponent<AdShowtime>();
        var adsManager = managerObj.AddComponent<AdsManager>();
        var timeChecker = managerObj.AddComponent<TimeChecker>();
        var changeScene = managerObj.AddComponent<ChangeScene>();
        // Last, so that GameManager.Awake finds the buttons before the UI root is hidden.
        var ui = managerObj.AddComponent<UILogic>();
        gm.serializableScript = save;
        gm.uiLogicScript = ui;
        gm.slotAnimLogic_v2 = slotAnim;
        gm.audioController = audio;

        // Sounds: effects last a second, music longer.
        var audioObj = Obj("AudioController");
        // Every public field of AudioController is visited. An AudioSource field gets one source,
        // and a List<AudioSource> field gets two, suffixed 0 and 1. Opening_Sound lasts 20
        // seconds, each of PlayBack's two sources 30, and all others one second.
        foreach (var field in typeof(AudioController).GetFields())
        {
            if (field.FieldType == typeof(AudioSource))
                field.SetValue(audio, Source(field.Name, audioObj, field.Name == "Opening_Sound" ? 20f : 1f));
            else if (field.FieldType == typeof(List<AudioSource>))
                field.SetValue(audio, new List<AudioSource> { Source(field.Name + "0", audioObj, field.Name == "PlayBack" ? 30f : 1f), Source(field.Name + "1", audioObj, field.Name == "PlayBack" ? 30f : 1f) });
        }
        // Index 0 is SoundOn and index 1 SoundOff.
        audio.ImgForOptions = new List<Sprite> { Sprite("SoundOn"), Sprite("SoundOff") };

        // Reels: 13 symbols (11 bonus, 12 wild), five columns of three cells plus the additional
        // cell, each column with its AnimCol and fake cell, and the 16 line highlights.
        string[] symbols = { "Seven", "Apple", "Banana", "Pineapple", "Watermelon", "Orange", "Cherry", "Strawberry", "Grape", "Kiwi", "Pear", "Bonus", "Wild" };
        var slot = Obj("Slot");
        for (int id = 0; id < symbols.Length; id++)
        {
            // Each PlayElement's id is its index in symbols and in playElements, so reordering the
            // array renumbers every symbol.
            var element = Add<PlayElement>(symbols[id], slot);
            element.id = id;
            element.sprite = Sprite(symbols[id]);
            gm.playElements.Add(element);
        }
        slotAnim.animColumns = new List<AnimCol>();
        for (int c = 0; c < 5; c++)
        {
            var column = Add<ColumnScript>("Column" + c, slot);
            column.cellCollection = new List<CellScript>();
            // The additional cell is made before the three row cells, which are named
            // Cell<column>_<row>: column 2, row 1 is Cell2_1.
            column.additionalCell = Cell("AdditionalCell" + c, column.gameObject);
            for (int row = 0; row < 3; row++)
                column.cellCollection.Add(Cell("Cell" + c + "_" + row, column.gameObject));
            // The column goes into deck.columnCollection, and its AnimCol into
            // slotAnim.animColumns, at the same index, so index i names the same column in both
            // lists.
            deck.columnCollection.Add(column);
            var animCol = column.gameObject.AddComponent<AnimCol>();
            animCol.ColumnObj = column.gameObject;
            animCol.fake_cell = Image("FakeCell" + c, column.gameObject);
            // The fake cell's image starts disabled.
            animCol.fake_cell.enabled = false;
            slotAnim.animColumns.Add(animCol);
        }
        // Line1 lands at index 0 and Line16 at index 15, and every highlight starts inactive.
        for (int line = 1; line <= 16; line++)
            gm.LineHighlight.Add(Image("Line" + line, slot, false));

        // The game UI: hidden by UILogic.Awake until the main menu's play button.
        var uiRoot = Obj("UI");
        uiRoot.AddComponent<AdReadySetActive>();
        ui.UI = uiRoot;
        gm.UI_Text_Balance = Text("UI_Text_Balance", uiRoot);
        gm.UI_Text_Win = Text("UI_Text_Win", uiRoot);
        gm.UI_Text_Lines = Text("UI_Text_Lines", uiRoot);
        gm.UI_Text_Bet = Text("UI_Text_Bet", uiRoot);
        gm.UI_Text_Total_Bet = Text("UI_Text_Total_Bet", uiRoot);
        // The autospin panel starts inactive, with its counter text inside it.
        gm.Panel_Autospin = Obj("Panel_Autospin", uiRoot, false);
        gm.UI_Text_AutoSpin = Text("UI_Text_AutoSpin", gm.Panel_Autospin);
        Button("Line_Minus_btn", uiRoot, gm.Line_Minus);
        Button("Line_Plus_btn", uiRoot, gm.Line_Plus);
        Button("Bet_Minus_btn", uiRoot, gm.Bet_Minus);
        Button("Bet_Plus_btn", uiRoot, gm.Bet_Plus);
        // The bet and line maximum is applied before the sound plays.
        Button("MAX_btn", uiRoot, gm.BetAndLine_Max, audio.Play_MaxBet);
        // Spin runs first, then the static analytics call.
        Button("Spin_btn", uiRoot, deck.Spin, CustomAnalytics._SpinClick);
        var dropDownButton = Button("DropDown", uiRoot);
        var dropDown = dropDownButton.gameObject.AddComponent<DropDown>();
        dropDownButton.onClick.AddListener(dropDown.ShowDropdown);
        // The drop-down button opens the list and then cancels any autospin. The DropDown
        // component sits on the button's own object.
        dropDownButton.onClick.AddListener(gm.Cancel_Autospin);
        dropDown.spinText_btn = Text("spinText_btn", dropDownButton.gameObject, "Auto");
        var container = Obj("Container", dropDownButton.gameObject);
        // The list starts closed.
        container.AddComponent<RectTransform>().localScale = new Vector3(1, 0, 1);
        Button("AutoSpin_5_btn", container, deck.Auto_Spin_5);
        Button("AutoSpin_10_btn", container, deck.Auto_Spin_10);
        Button("AutoSpin_20_btn", container, deck.Auto_Spin_20);
        Button("AutoSpin_30_btn", container, deck.Auto_Spin_30);
        Button("Back_btn", uiRoot, audio.Play_Click, ui.ShowMainMenuUI);
        Button("RateUs_btn", uiRoot, audio.Play_Click, ui.ShowRateUsUI);
        Button("Time_btn", uiRoot, () => ui.ShowMessageUI(11));
        var rewardedAd = Button("RewardedAd_btn", uiRoot, ads.ShowRewardedAd);
        // The rewarded-ad button starts inactive, and the same object is handed to
        // AdReadySetActive and to both AdsManager lists.
        rewardedAd.gameObject.SetActive(false);
        uiRoot.GetComponent<AdReadySetActive>().objForShow = rewardedAd.gameObject;
        adsManager.adsContainerUI = new List<GameObject> { rewardedAd.gameObject };
        adsManager.adsContainerInteractableUI = new List<Button> { rewardedAd };
        Button("Ad_btn", uiRoot, ads.ShowAd);
        ads.checkWaitingTime = 1f;
        ads.waitingTime = 30f;

        // Panels, each opened by a button of the game UI and closed by its own.
        ui.InfoUI = Panel("InfoUI", uiRoot, "Info_btn", audio.Play_Info, ui.ShowInfoUI, ui.HideInfoUI);
        ui.ShopUI = Panel("ShopUI", uiRoot, "Shop_btn", audio.Play_Click, ui.ShowShopUI, ui.HideShopUI);
        ui.PromoCodeUI = Panel("PromoCodeUI", uiRoot, "PromoCode_btn", audio.Play_Click, ui.ShowPromoCodeUI, ui.HidePromoCodeUI);
        ui.QuestUI = Panel("QuestUI", uiRoot, "Quest_btn", audio.Play_Click, ui.ShowQuestUI, ui.HideQuestUI);
        ui.StatsUI = Panel("StatsUI", uiRoot, "Stats_btn", audio.Play_Click, ui.ShowStatsUI, ui.HideStatsUI);
        // RateUsUI is not built by Panel because its open button, RateUs_btn, already exists
        // above, so only the hidden panel and its close button are made here.
        ui.RateUsUI = Obj("RateUsUI", uiRoot, false);
        Button("RateUsClose_btn", ui.RateUsUI, audio.Play_Click, ui.HideRateUsUI);
        ui.AboutStatsUI = Panel("AboutStatsUI", uiRoot, "AboutStats_btn", audio.Play_Info, ui.ShowAboutStatsUI, ui.HideAboutStatsUI);
        ui.infoUI_anim = Add<Animator>("infoUI_anim", uiRoot);
        ui.darkBkgrAboutStats_anim = Add<Animator>("darkBkgrAboutStats_anim", uiRoot);
        // The three backgrounds start inactive.
        ui.SlotAnimBackground = Obj("SlotAnimBackground", uiRoot, false);
        ui.Dark_bkgr_UI = Obj("Dark_bkgr_UI", uiRoot, false);
        ui.Dark_bkgr_AboutStatsUI = Obj("Dark_bkgr_AboutStatsUI", uiRoot, false);

        // Quests: 19 reward buttons and sliders, and the notification icon.
        quests.questReadyComplete = Obj("questReadyComplete", uiRoot, false);
        // questReadyComplete was assigned just above, and FillFields leaves set fields alone, so
        // that icon stays under uiRoot instead of getting a new object under QuestUI.
        FillFields(quests, ui.QuestUI);

        // Stats: ten rows, the free points, the reset and get-more buttons.
        FillFields(stats, ui.StatsUI);
        // FillFields has just given the 50 public Text, Button and GameObject fields of StatsLogic
        // an object each under StatsUI: 30 texts, 10 buttons without listeners and 10 plain
        // objects. This counter belongs to UILogic and is made separately.
        ui.AvailableStatPt_txt = Text("AvailableStatPt_txt", ui.StatsUI);
        Button("ResetStats_btn", ui.StatsUI, audio.Play_Click, stats.ResetStats);
        Button("GetMoreStats_btn", ui.StatsUI, audio.Play_Click, ui.ShowGetMoreStatsUI);

        // Promo codes: the list is fetched from the web stand-in.
        ui.PromoCodeInput = Add<InputField>("PromoCodeInput", ui.PromoCodeUI);
        ui.PromoCodeInput.textComponent = Text("codeText", ui.PromoCodeInput.gameObject);
        // promo.codeText and the input field's textComponent are one and the same Text object.
        promo.codeText = ui.PromoCodeInput.textComponent;
        ui.EmailPromoCodeInput = Add<InputField>("EmailPromoCodeInput", ui.PromoCodeUI);
        // The code list starts empty.
        promo.promoCodesColl = new PromoCodeColl { promocodes = new List<PromoCodeObj>() };
        // Set reaches the field whether or not it is public, and the file path is appended to
        // WebServer.
        Set(promo, "promoCodesUrl", WebServer + "/promoCodes.json");
        Button("CheckPromoCode_btn", ui.PromoCodeUI, audio.Play_Click, promo.CheckPromoCode);

        // Rate us: five stars (starList[0] is five stars), the feedback field and the send button.
        Set(rateUs, "LinkOnForms", WebServer + "/formResponse");
        rateUs.AppStoreLink = "https://play.google.com/store/apps/details?id=com.example.slots";
        rateUs.starsBlockToHide = Obj("starsBlockToHide", ui.RateUsUI);
        rateUs.starList = new List<Button>();
        // Counting down from five, starList[i] holds the button for 5 - i stars, so index 4 is
        // Star1_btn.
        for (int stars = 5; stars >= 1; stars--)
            rateUs.starList.Add(Button("Star" + stars + "_btn", rateUs.starsBlockToHide));
        // The feedback field starts hidden, while the star block is visible.
        rateUs.feedback_inputToHide = Obj("feedback_inputToHide", ui.RateUsUI, false);
        rateUs.feedback_input = Text("feedback_input", rateUs.feedback_inputToHide);
        rateUs.rateUs_btn = Button("rateUs_btn", ui.RateUsUI);
        rateUs.tmpButton_text = Add<TextMeshProUGUI>("tmpButton_text", rateUs.rateUs_btn.gameObject);
        // The rate button's label is a TextMeshPro child set to Rate.
        rateUs.tmpButton_text.text = "Rate";

        // Messages and the big win pop-up, above the game UI.
        ui.MessageUI = Obj("MessageUI", null, false);
        // MessageUI and BigWinUI are created with no parent, so hiding the game UI root does not
        // hide them.
        ui.HeadMessageUI = Text("HeadMessageUI", ui.MessageUI);
        ui.BodyMessageUI = Text("BodyMessageUI", ui.MessageUI);
        ui.rotationObject = Obj("rotationObject", ui.MessageUI, false).transform;
        Button("MessageOK_btn", ui.MessageUI, audio.Play_Click, ui.HideMessageUI);
        ui.BigWinUI = Obj("BigWinUI", null, false);
        ui.BigWinUI_Body = Obj("BigWinUI_Body", ui.BigWinUI, false);
        // BigWinUI_Body is inactive itself. rotationBigWinObj is active but stays hidden while
        // BigWinUI is inactive.
        ui.rotationBigWinObj = Obj("rotationBigWinObj", ui.BigWinUI).transform;
        ui.speed_Rotation = 1f;
        ui.speed_Scaling = 0.5f;

        // Main menu, shown at start, with its options and about panels.
        ui.MainMenuUI = Obj("MainMenuUI");
        ui.mainMenu_anim = ui.MainMenuUI.AddComponent<Animator>();
        ui.BlinkerObj = Add<Blinker>("BlinkerObj", ui.MainMenuUI);
        ui.BlinkerObj.targetImage = Image("targetImage", ui.BlinkerObj.gameObject);
        // Hides the menu, plays the back sound and counts a game session, in that order.
        Button("Play_btn", ui.MainMenuUI, ui.HideMainMenuUI, audio.Play_Back, rateUs.CountGameSession);
        Button("Quit_btn", ui.MainMenuUI, changeScene.Quit);
        ui.Dark_bkgr_MainMenuUI = Obj("Dark_bkgr_MainMenuUI", null, false);
        // The dark background and its animator are separate objects at the scene's root.
        ui.darkBkgrMainMenu_anim = Add<Animator>("darkBkgrMainMenu_anim");
        // The Options and About panels hang under MainMenuUI, so their open buttons appear in the
        // menu.
        ui.OptionsUI = Panel("OptionsUI", ui.MainMenuUI, "Options_btn", audio.Play_Click, ui.ShowOptionsUI, ui.HideOptionsUI);
        var musicIcon = Image("MuteMusic_icon", ui.OptionsUI);
        // Each lambda captures its own icon, so the music and effects buttons pass different
        // images.
        Button("MuteMusic_btn", ui.OptionsUI, () => audio.Options_Mute_Music(musicIcon));
        var effectsIcon = Image("MuteEffects_icon", ui.OptionsUI);
        Button("MuteEffects_btn", ui.OptionsUI, () => audio.Options_Mute_Effects(effectsIcon));
        Button("MuteAll_btn", ui.OptionsUI, audio.Options_Mute_True);
        Button("UnmuteAll_btn", ui.OptionsUI, audio.Options_Mute_False);
        Button("TestTime_btn", ui.OptionsUI, timeChecker.ShowTestTime);
        ui.AboutUI = Panel("AboutUI", ui.MainMenuUI, "About_btn", audio.Play_Click, ui.ShowAboutUI, ui.HideAboutUI);
        ui.timeChecker = timeChecker;
    }

    static CellScript Cell(string name, GameObject column)
    {
        var cell = Add<CellScript>(name, column);
        // The Image goes on the cell's own object.
        cell.image = cell.gameObject.AddComponent<Image>();
        return cell;
    }

    /// <summary>
    /// A hidden panel, the button beside it that opens it (with its sound) and its close button.
    /// </summary>
    static GameObject Panel(string name, GameObject parent, string openButton, UnityEngine.Events.UnityAction sound, UnityEngine.Events.UnityAction show, UnityEngine.Events.UnityAction hide)
    {
        var panel = Obj(name, parent, false);
        Button(openButton, parent, sound, show);
        // The close button sits inside the panel and is hidden with it, while the open button sits
        // under parent.
        Button(name.Replace("UI", "Close_btn"), panel, sound, hide);
        return panel;
    }
}
