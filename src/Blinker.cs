/*
 * Cycles a UI Image through colours. Start launches Rainbow2, which every colorDelay seconds sets
 * a full-saturation, full-value hue that ping-pongs between 0 and 1 from a 0.25 offset. With
 * changeColorOnActive set, FixedUpdate applies the same hue on every physics step while the image
 * is active. Rainbow instead fades single channels up and down, sharing the color and isPositive
 * fields with its helpers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Blinker : MonoBehaviour {

    public Image targetImage;

    /// <summary>
    /// colorDelay is the number of seconds between coroutine steps. colorStep is the hue change per
    /// second of game time in Rainbow2 and the channel change per step in Rainbow.
    /// </summary>
    [Range(0, 5)]
    public float colorDelay = .3f;
    [Range(0, .4f)]
    public float colorStep = .01f;

    public bool changeColorOnActive = false;

    Color color;
    /// <summary>
    /// Direction of the next channel fade; it flips after every fade.
    /// </summary>
    bool isPositive = false;

    /// <summary>
    /// Channel ids Rainbow visits in order: green (1), red (0), blue (2).
    /// </summary>
    int[] colourAlghoritm = { 1, 0, 2 };

    void FixedUpdate()
    {
        if (changeColorOnActive && targetImage.gameObject.activeInHierarchy)
            ChangeColor();
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Rainbow2());
    }

    void ChangeColor()
    {
        // One step of Rainbow2's hue cycle.
        targetImage.color = Color.HSVToRGB(Mathf.PingPong(.25f + Time.time * colorStep, 1f), 1f, 1f);
    }

    void ReCheckColor()
    {
        color = targetImage.color;
    }

    #region Hue cycle
    public IEnumerator Rainbow2()
    {
        while (true)
        {
            // With colorStep .01 at Time.time 10, the hue is .25 + .1 = .35; it reaches 1 after 75
            // seconds and then runs back down.
            targetImage.color = Color.HSVToRGB(Mathf.PingPong(.25f + Time.time * colorStep, 1f), 1f, 1f);
            yield return new WaitForSeconds(colorDelay);
        }
    }
    #endregion

    #region Channel cycle
    /// <summary>
    /// Preparation leaves isPositive true, so the first round goes green up, red down, blue up.
    /// Because there are three channels, the next round reverses: green down, red up, blue down.
    /// </summary>
    public IEnumerator Rainbow()
    {
        //Prepare to rainbow
        yield return StartCoroutine(PreparationToRainbow());

        while (true)
        {
            foreach (var colorId in colourAlghoritm)
            {
                if (isPositive)
                {
                    yield return StartCoroutine(ColorUp(colorId));
                    isPositive = !isPositive;
                }
                else
                {
                    yield return StartCoroutine(ColorDown(colorId));
                    isPositive = !isPositive;
                }
            }
        }
    }

    IEnumerator PreparationToRainbow()
    {
        // Starts from the image's own colour, so alpha and red keep their values.
        ReCheckColor();
        // At the defaults (step .01, delay .3) this takes about 100 steps, roughly 30 seconds,
        // before green and blue reach zero.
        float i = 1;
        while (i >= 0)
        {
            ChangeColor(1, i);
            ChangeColor(2, i);

            yield return new WaitForSeconds(colorDelay);

            i -= colorStep;
        }

        isPositive = !isPositive;
        yield return null;
    }
    /// <summary>
    /// Ids 0, 1 and 2 set red, green and blue, and any other id sets all three. The cached color is
    /// then written back with its alpha kept.
    /// </summary>
    void ChangeColor(int colorID, float value)
    {
        switch (colorID)
        {
            case 0:
                color.r = value;
                break;
            case 1:
                color.g = value;
                break;
            case 2:
                color.b = value;
                break;
            default:
                color.r = value;
                color.g = value;
                color.b = value;
                break;
        }

        targetImage.color = new Color(color.r, color.g, color.b, color.a);
    }
    IEnumerator ColorUp(int colorID)
    {
        // Re-reading the image means the fade starts from its current colour, including any
        // changes made elsewhere.
        ReCheckColor();
        for (float i = 0; i <= 1; i += colorStep)
        {
            // The wait comes before each change, so the first value appears only after one delay.
            yield return new WaitForSeconds(colorDelay);
            ChangeColor(colorID, i);
        }
    }
    IEnumerator ColorDown(int colorID)
    {
        ReCheckColor();
        for (float i = 1; i >= 0; i -= colorStep)
        {
            yield return new WaitForSeconds(colorDelay);
            ChangeColor(colorID, i);
        }
    }
    #endregion
}
