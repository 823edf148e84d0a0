/*
 * Makes each bottle in Bottles_ bob up and down forever by ping-ponging its local y to EndPos.y
 * over 0.75 s. Call_TweenIn runs once from Start and starts one looping tween per bottle, each
 * beginning a little later than the one before.
 */
using UnityEngine;

public class BottlesMove : MonoBehaviour {

    //5 Bottles

    public GameObject[] Bottles_;//5
    public Vector3 Init_Pos, EndPos;

    float _delay = 0.3f;
    // Use this for initialization
    void Start() {

        Call_TweenIn();

    }



    void Call_TweenIn() {

        foreach (GameObject item in Bottles_) {


            iTween.MoveTo(item.gameObject, iTween.Hash("y", EndPos.y,
                                                               "time", 0.75f,
                                                               "delay", _delay,
                                                               "islocal", true,
                                                               "easetype", iTween.EaseType.linear,
                                                               "looptype", iTween.LoopType.pingPong,
                                                               "OnComplete", "Call_TweenOut",
                                                               "OnCompletetarget", gameObject));
            // Staggers the starts by 0.25 s: the first bottle waits 0.3 s, the second 0.55 s, the
            // third 0.8 s.
            _delay += 0.25f;

        }



    }


    void Call_TweenOut() {



    }

}
