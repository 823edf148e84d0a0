/*
 * Swings this object between two orientations forever, reading Init_Pos and EndPos as Euler
 * angles. Move_Right turns it to Init_Pos after a five-second pause. Its OnComplete then calls
 * Move_Left, which turns it straight back to EndPos and chains Move_Right again, and each turn
 * takes TimmerSpeed seconds.
 */
using UnityEngine;

public class BarrigadeRotate : MonoBehaviour {


    public Vector3 Init_Pos, EndPos;

    public float TimmerSpeed;

    // Use this for initialization
    void Start() {

        Move_Right();

    }


    void Move_Right() {


        // The five-second delay is on this leg only, so the object rests at EndPos before each
        // return; with TimmerSpeed 2 one full cycle lasts 5 + 2 + 2 = 9 seconds.
        iTween.RotateTo(gameObject, iTween.Hash("x", Init_Pos.x,
                                                       "y", Init_Pos.y,
                                                       "z", Init_Pos.z,
                                                             "delay", 5f,
                                                             "time", TimmerSpeed,
                                                              "easetype", iTween.EaseType.linear,
                                                              "OnComplete", "Move_Left",
                                                              "oncompletetarget", gameObject));


    }


    void Move_Left() {


        iTween.RotateTo(gameObject, iTween.Hash("x", EndPos.x,
                                                    "y", EndPos.y,
                                                    "z", EndPos.z,
                                                            "delay", 0f,
                                                            "time", TimmerSpeed,
                                                              "easetype", iTween.EaseType.linear,
                                                              "OnComplete", "Move_Right",
                                                              "oncompletetarget", gameObject));

    }

}
