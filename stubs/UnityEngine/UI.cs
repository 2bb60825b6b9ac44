// Plain stand-in for the Unity engine's UI (UnityEngine.UI: Image, Slider, Toggle) and for TextMeshPro (TMPro:
// TMP_Text, TextMeshProUGUI). Nothing is drawn; they keep the values the scripts set.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        float fill = 1;
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Slider : MonoBehaviour
    {
        float max = 1, current;
        public float maxValue { get => max; set { max = value; current = Mathf.Clamp(current, 0, max); } }
        public float value { get => current; set => current = Mathf.Clamp(value, 0, max); }
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn { get; set; }
    }
}

namespace TMPro
{
    public abstract class TMP_Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public RectTransform rectTransform => transform.ToRect();
    }

    public class TextMeshProUGUI : TMP_Text { }
}
