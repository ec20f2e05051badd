// Stand-in for the TextMesh Pro text components (TMPro), written for this project; not Unity's or TextMesh Pro's code.
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft, Top, TopRight, TopJustified,
        Left, Center, Right, Justified,
        BottomLeft, Bottom, BottomRight, BottomJustified,
        BaselineLeft, Baseline, BaselineRight,
        MidlineLeft, Midline, MidlineRight,
        CaplineLeft, Capline, CaplineRight,
    }

    public class TMP_Text : Graphic
    {
        public string text = "";
        public float fontSize = 36f;
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }
}
