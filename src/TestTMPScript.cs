using UnityEngine;
using TMPro;

public class TestTMPScript : MonoBehaviour
{
    public TMP_Text text1;
    // Start is called before the first frame update
    void Start()
    {
        text1.text = "Hello!";
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Toggles between two texts; since Start sets "Hello!" and this sets "Hello", the first call
    /// shows "Changed!".
    /// </summary>
    public void ChangeText()
    {
        text1.text = text1.text == "Changed!" ? "Hello" : "Changed!";
    }
}
