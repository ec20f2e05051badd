// Stand-in for Unity's UI components (UnityEngine.UI) and events (UnityEngine.Events), written for this project; not Unity's code.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.RemoveAll(l => l == call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var l in listeners.ToArray()) l();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour
    {
        Image img;
        public bool interactable = true;
        public Image image { get => img ?? GetComponent<Image>(); set => img = value; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// This is a plain field in this stub, so setting it neither clamps it to the slider's
        /// range nor raises onValueChanged, as Unity's Slider.value does.
        /// </summary>
        public float value;
    }

    public class InputField : Selectable
    {
        string current = "";
        public Text textComponent;

        public string text
        {
            get => current;
            set
            {
                current = value ?? "";
                if (textComponent != null) textComponent.text = current;
            }
        }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
    }
}
