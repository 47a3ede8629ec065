// Stand-in for the UI kit's TweenPosition: moves the object's local position between from and to over the
// duration, on unscaled time.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
    public Vector3 from, to;
    public float duration = 1;
    Vector3 target;
    bool playing;

    public void PlayForward() { target = to; playing = true; }
    public void PlayReverse() { target = from; playing = true; }

    void Update()
    {
        if (!playing) return;
        var left = target - transform.localPosition;
        var step = (to - from).magnitude / duration * Time.unscaledDeltaTime;
        if (left.magnitude <= step) { transform.localPosition = target; playing = false; }
        else transform.localPosition += left.normalized * step;
    }
}
