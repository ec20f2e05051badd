/*
 * Animates a dropdown container open and closed by easing its vertical scale toward 1 or 0, with
 * ShowDropdown flipping which way it goes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropDown : MonoBehaviour {

    public Text spinText_btn;
    public RectTransform container;
    public bool isOpen;

    public bool isAutoSpin;

    // Use this for initialization
    void Start() {
        container = transform.FindChild("Container").GetComponent<RectTransform>();
        isOpen = false;
        isAutoSpin = false;
    }

	void FixedUpdate () {
        Vector3 scale = container.localScale;
        // Each fixed step closes a share of the remaining gap; at a 0.02 s step that share is
        // 0.24.
        scale.y = Mathf.Lerp(scale.y, isOpen ? 1.0f : 0.0f, Time.deltaTime * 12f);
        container.localScale = scale;
	}

    public void ShowDropdown()
    {
        isOpen = isOpen ? false : true;
    }
}
