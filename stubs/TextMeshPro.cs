// Stand-in for TextMeshPro (TMPro): text components holding their text and colour.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public float alpha { get { return color.a; } set { color.a = value; } }
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }
}
