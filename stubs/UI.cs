// Stand-in for Unity's UI components that the scripts use: Image, Text and Slider.
namespace UnityEngine.UI
{
    /// <summary>
    /// A picture on screen; fillAmount stays within 0 and 1.
    /// </summary>
    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);

        public float fillAmount
        {
            get => fill;
            set => fill = System.Math.Clamp(value, 0f, 1f);
        }
    }

    /// <summary>
    /// A label.
    /// </summary>
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    /// <summary>
    /// A bar whose value stays within minValue and maxValue.
    /// </summary>
    public class Slider : Behaviour
    {
        float current;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;

        public float value
        {
            get => current;
            set => current = System.Math.Clamp(value, minValue, maxValue);
        }
    }
}
