using UnityEngine;

/// <summary>
/// Scales a page or popup in and out. A new ScaleTo replaces a running one, so a tween in right
/// after a tween out leaves the page shown.
/// </summary>
public class PageAnimHandler : MonoBehaviour
{
    public void Call_TweenIn()
    {
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one,
                                               "time", 0.5f,
                                               "easetype", iTween.EaseType.spring));
    }

    public void Call_TweenOut()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero,
                                               "time", 0.25f,
                                               "easetype", iTween.EaseType.linear,
                                               "oncomplete", "Hide_Page"));
    }

    public void Hide_Page()
    {
        gameObject.SetActive(false);
    }
}
