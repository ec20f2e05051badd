using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a repeating cycle: fade in at the start position, hold 1 s, rise by step_up while fading
/// out, snap back, then wait 0.5 s.
/// </summary>
public class Up_Animating : MonoBehaviour
{
    public GameObject anim_obj;
    public Image anim_image;
    public float anim_Speed;
    public float step_up;
    bool animate;
    // Where the object rests and its visible colour, kept from the start, since a run leaves the
    // image transparent and a stopped run may leave it part way up.
    Vector3 startPos;
    Vector4 startColor;

    void Awake()
    {
        startPos = anim_obj.transform.localPosition;
        startColor = anim_image.color;
    }

    public void Animate_Up()
    {
        // Each call flips visibility, but the loop is started only once, because this overload
        // never sets animate back to false.
        anim_image.enabled = !anim_image.enabled;
        if (animate == false)
        {
            animate = true;
            StartCoroutine(MoveFadeObject(anim_obj, anim_image));
        }       
    }

    public void Animate_Up(bool showtime)
    {
        // One loop at a time: the one running stops here.
        StopAllCoroutines();
        if (showtime)
        {
            animate = true;
            anim_image.enabled = true;
            StartCoroutine(MoveFadeObject(anim_obj, anim_image));
        }
        if (!showtime)
        {
            // With animate false, a new coroutine only puts the image back at its start, fully
            // transparent, and skips the loop.
            animate = false;
            StartCoroutine(MoveFadeObject(anim_obj, anim_image));
            anim_image.enabled = false;
        }
    }

    IEnumerator MoveFadeObject(GameObject objForMove, Image imgForFade)
    {
        //Initial Variables
        // The two-argument constructor sets z to 0, so any local z offset is dropped while rising.
        Vector3 targetPos = new Vector3(startPos.x, startPos.y + step_up);
        Vector4 targetColor = new Vector4(startColor.x, startColor.y, startColor.z, 0);

        //Set initial Position And color
        objForMove.transform.localPosition = startPos;
        imgForFade.color = targetColor;

        //Start Animatin Loop
        while (animate == true)
        {
            //Up_Animatiing_Image_Shown
            for (float t = 0; t < 1; t += Time.deltaTime / anim_Speed)
            {
                //Set position And color
                objForMove.transform.localPosition = startPos;
                // Each phase lasts about anim_Speed seconds. For example, 0.5 at 60 fps advances t
                // by about 0.033 per frame, so roughly 30 frames.
                imgForFade.color = Vector4.Lerp(targetColor, startColor, t);
                yield return null;
            }

            // t stops just below 1, so this snaps to the exact end colour.
            imgForFade.color = startColor;

            //Wait Some Second
            yield return new WaitForSeconds(1f);

            //Up_Animatiing_Target_Shown
            for (float t = 0; t < 1; t += Time.deltaTime / anim_Speed)
            {
                //Set position And color
                objForMove.transform.localPosition = Vector3.Lerp(startPos, targetPos, t);
                imgForFade.color = Vector4.Lerp(startColor, targetColor, t);

                yield return null;
            }

            //Start Position And Start Color Is Set


            objForMove.transform.localPosition = startPos;
            imgForFade.color = targetColor;

            yield return new WaitForSeconds(0.5f);
        }
    }
}
