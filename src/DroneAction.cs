/*
 * Bobs this object up and down forever on its local y axis between 0.5 and 0. Each leg is a linear
 * tween of five seconds that ends by calling the opposite method.
 */
using UnityEngine;

public class DroneAction : MonoBehaviour {

    // Use this for initialization
    void Start () {
        DownMove();
    }

    void DownMove()
    {
        iTween.MoveTo(gameObject, iTween.Hash("y",0.5f,"delay",0,"time",5.0f,"islocal",true,"easetype",iTween.EaseType.linear,"OnComplete","UpMove","OnCompleteTarget",gameObject));
    }

    void UpMove()
    {
        iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "delay", 0, "time", 5.0f, "islocal", true, "easetype", iTween.EaseType.linear, "OnComplete", "DownMove", "OnCompleteTarget", gameObject));
    }
}
