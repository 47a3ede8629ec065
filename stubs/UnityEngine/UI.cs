// Stand-in for Unity's UI components (UnityEngine.UI): they keep their state; the host reads and presses them.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public float fillAmount = 1;
        /// <summary>Sets the alpha at once; the fade's duration is not played.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color.a = alpha;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        /// <summary>The handler set in the inspector; the host calls it on a tap.</summary>
        public Action onClick;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
