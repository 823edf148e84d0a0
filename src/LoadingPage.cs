/*
 * Shows a progress bar and a percentage while loading the scene named in
 * StaticVariables.LoadScene. Start resets the display and schedules the load two seconds later.
 * The coroutine starts an asynchronous load, and from then on Update copies its progress into the
 * bar and the text. If LoadScene is empty, no load starts and the display stays at 0 %.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingPage : MonoBehaviour
{

    private AsyncOperation _async;
    [SerializeField]
    private Image _ProgressBarSlider;
    public Text txt_Loading;

    private string _str = "Loading";
    int length;
    float timer;

    void Awake()
    {
    }

    void Start()
    {
        Invoke("RequestToLoadNextScene", 2.0f);
        _ProgressBarSlider.fillAmount = 0;
        txt_Loading.text = "0 %";
        
    }

    void RequestToLoadNextScene()
    {
        StartCoroutine(ieRequestToLoadNextScene());
    }

    IEnumerator ieRequestToLoadNextScene()
    {
        if (StaticVariables.LoadScene == string.Empty) yield break;

        _async = Application.LoadLevelAsync(StaticVariables.LoadScene);

        yield return _async;
    }

    void Update()
    {
        if (_async != null)
        {
            // The display runs 0.1 ahead of the real progress: a progress of 0.5 shows fill 0.6
            // and "Loading 60 %", and a progress of 0.9 shows 100 %.
            _ProgressBarSlider.fillAmount = _async.progress + 0.1f;
            txt_Loading.text = "Loading " + (int)(_ProgressBarSlider.fillAmount * 100) + " %";
        }
    }

    /// <summary>
    /// When called every frame, this steps the text through zero to three dots every 0.1 s. length
    /// counts the dots and wraps back to plain "Loading" at 4.
    /// </summary>
    void SetLoadingText()
    {
        timer += Time.deltaTime;
        if (timer >= 0.1f)
        {
            timer = 0;
            length++;
            if (length == 1)
            {
                _str = "Loading.";
            }
            else if (length == 2)
            {
                _str = "Loading..";
            }
            else if (length == 3)
            {
                _str = "Loading...";
            }
            else if (length == 4)
            {
                length = 0;
                _str = "Loading";
            }
            txt_Loading.text = _str;
        }
    }
}
