// Stand-in for the Unity engine's UI: no canvas, no drawing.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    // There is no tweening: alpha is the value the last cross-fade goes to.
    public class Image : Behaviour
    {
        public float alpha = 1;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            this.alpha = alpha;
        }
    }
}
