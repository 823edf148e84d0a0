/*
 * Rocks Obj between two local Euler orientations, Init_Pos and EndPos, with iTween, pausing before
 * each turn. Start begins with Move_Right, and each move names the other as its OnComplete
 * callback on this object, so they alternate forever. IsRight shows which leg is running, and the
 * static Instance property gives other code one shared component.
 */
using UnityEngine;

public class BoatMoveTofro : MonoBehaviour {

    public static BoatMoveTofro _Instance;

    public bool IsRight;

    public GameObject Obj;

    public Vector3 Init_Pos, EndPos;

    public float myvalSpeed;

    /// <summary>
    /// Looks the component up with FindObjectOfType on first use and caches it; if none exists in
    /// the scene it returns null and searches again on the next call.
    /// </summary>
    public static BoatMoveTofro Instance {
        get {

            if (_Instance == null) {
                _Instance = FindObjectOfType<BoatMoveTofro>();
            }

            return _Instance;
        }
    }

    void Awake() {
    }


    void Start() {


        Move_Right();

    }

    void Move_Right() {
        IsRight = true;
        // This leg waits 5 s and the other waits 8 s, so with myvalSpeed 3 a full cycle takes 5 +
        // 3 + 8 + 3 = 19 s.
        iTween.RotateTo(Obj.gameObject, iTween.Hash("x", Init_Pos.x,
                                                        "y", Init_Pos.y,
                                                       "z", Init_Pos.z,
                                                             "delay", 5f,
                                                             "time", myvalSpeed,
                                                             "islocal", true,
                                                              "easetype", iTween.EaseType.linear,
                                                              "OnComplete", "Move_Left",
                                                              "oncompletetarget", gameObject));


    }


    void Move_Left() {

        IsRight = false;
        iTween.RotateTo(Obj.gameObject, iTween.Hash("x", EndPos.x,
                                                     "y", EndPos.y,
                                                         "z", EndPos.z,
                                                            "delay", 8f,
                                                            "time", myvalSpeed,
                                                            "islocal", true,
                                                              "easetype", iTween.EaseType.linear,
                                                              "OnComplete", "Move_Right",
                                                              "oncompletetarget", gameObject));
    }

}
