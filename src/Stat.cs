/*
 * Binds one upgradable stat to its UI row. The constructor loads the saved level under stat_name,
 * sets currMultipler to 1 plus level times StatsManager.bonusStatMultiplier, wires the Up button
 * and draws the row. StatUp spends a pool point, saves the level and redraws every stat in
 * StatsLogic.statColl, because all rows depend on the shared pool. ResetStat hands the current
 * level back through AddStatPoints and zeroes the stat.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Stat
{
    [Tooltip("PlayerPrefs name variable")]
    public string stat_name;
    [Tooltip("Text about current stat")]
    public Text stat_curr_Text;
    [Tooltip("Text about current winrate of stat")]
    public Text stat_winrateBonus_Text;
    public Button statUp_btn;
    [Tooltip("Text on stat button")]
    public Text statUp_btn_text;
    public GameObject arrowUpAnim_obj;
    public int stat_current;
    public int maxStat;
    /// <summary>
    /// Not serialized by Unity, so it is recomputed from stat_current in the constructor, StatUp
    /// and ResetStat.
    /// </summary>
    [System.NonSerialized]
    public float currMultipler;
    private bool isShowNotification;
    public Stat(string _stat_name, Text _stat_curr_Text, Text _stat_winrateBonus_Text, Button _statUp_btn, Text _statUp_btn_text, GameObject _arrowUpAnim_obj, int _stat_current, int _maxStat)
    {
        stat_name = _stat_name;
        stat_curr_Text = _stat_curr_Text;
        stat_winrateBonus_Text = _stat_winrateBonus_Text;
        statUp_btn = _statUp_btn;
        statUp_btn_text = _statUp_btn_text;
        arrowUpAnim_obj = _arrowUpAnim_obj;

        stat_current = StatsManager.gameManager.serializableScript.LoadIntVariable(stat_name);
        // For example, level 3 with a bonusStatMultiplier of 0.1 gives 1.3, shown as "x1.30
        // multiplier".
        currMultipler = 1 + stat_current * StatsManager.bonusStatMultiplier;
        maxStat = _maxStat;
        isShowNotification = false;

        // On click the stat is raised first, then the analytics event is sent with stat_name, then
        // this row is redrawn.
        statUp_btn.onClick.AddListener(() =>
        {
            StatUp();
            CustomAnalytics._StatUp(stat_name);
            CheckStat();
        }
        );

        CheckStat();
    }
    /// <summary>
    /// Draws one of three states. Maxed shows a red "MAX" button, disabled, and returns false.
    /// Below max with at least one pool point shows a green button, enabled, with the arrow. Any
    /// other case shows a green but disabled button. Both non-max states return true.
    /// </summary>
    public bool CheckStat()
    {
        var greenColor = new Color32(89, 194, 49, 255);
        var redColor = new Color32(209, 29, 0, 255);

        if(stat_current >= maxStat) //Если stat достиг максимума (чек)
        {
            stat_curr_Text.text = maxStat.ToString();
            stat_winrateBonus_Text.text = "x" + currMultipler.ToString("N2") + " multiplier";
            arrowUpAnim_obj.SetActive(false);
            statUp_btn_text.text = "MAX";
            statUp_btn.image.color = redColor;
            statUp_btn.interactable = false;
            
            return false;
        }
        else if(StatsManager.gameManager.serializableScript.CheckStatPointPool() >= 1 & stat_current < maxStat)
        {
            // Reached only below maxStat with at least one pool point; the level text is reloaded
            // from storage, not taken from stat_current.
            stat_curr_Text.text = StatsManager.gameManager.serializableScript.LoadIntVariable(stat_name).ToString();
            stat_winrateBonus_Text.text = "x" + currMultipler.ToString("N2") + " multiplier";
            arrowUpAnim_obj.SetActive(true);
            statUp_btn_text.text = "Up";
            statUp_btn.image.color = greenColor;
            statUp_btn.interactable = true;
            
            return true;
        }
        else //в любом случае
        {
            stat_curr_Text.text = StatsManager.gameManager.serializableScript.LoadIntVariable(stat_name).ToString();
            stat_winrateBonus_Text.text = "x" + currMultipler.ToString("N2") + " multiplier";
            //перерисовка компонента UI {stat} (данные + цвет кнопки)
            arrowUpAnim_obj.SetActive(false);
            statUp_btn_text.text = "Up";
            statUp_btn.image.color = greenColor;
            statUp_btn.interactable = false; //отключается кнопка 

            return true;
        }

    }

    public void StatUp()
    {
        if (StatsManager.gameManager.serializableScript.CheckStatPointPool() > 0) //проверка состостояния кнопки если имеет очки то по ней можно тыкать
        {
            // Clamps at maxStat and otherwise adds one: level 4 with maxStat 5 becomes 5, and
            // level 5 stays 5.
            stat_current = stat_current >= maxStat ? stat_current = maxStat : stat_current += 1;
        }
        if (stat_current <= maxStat)  //если стат меньше или равен макс то снимаем очко с пула и сохраняем перменные в файл (чек) 
        {
            StatsManager.gameManager.serializableScript.RemoveStatPoint();
            StatsManager.gameManager.serializableScript.SaveIntVariable(stat_name, stat_current);
            // Flushes PlayerPrefs to disk right away instead of waiting for the application to
            // quit.
            PlayerPrefs.Save();
            currMultipler = 1 + stat_current * StatsManager.bonusStatMultiplier;
        }

        // Every row is redrawn because the pool just shrank, which can disable other rows'
        // buttons.
        foreach(Stat stat in StatsLogic.statColl)
        {
            stat.CheckStat(); // пытаемся перерисовать все обьекты, потому что мы как азы их обновили и их данные уже не соответстуют тем что были индексированы в текст. (чек)
        }
    }

    public void ResetStat()
    {
        // Points are handed back before stat_current is zeroed; reversing these lines would hand
        // back nothing.
        StatsManager.gameManager.serializableScript.AddStatPoints(stat_current);
        stat_current = 0;
        currMultipler = 1 + stat_current * StatsManager.bonusStatMultiplier;
        StatsManager.gameManager.serializableScript.SaveIntVariable(stat_name, 0);
        PlayerPrefs.Save();
        CheckStat();
    }    
}
