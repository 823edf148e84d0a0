/*
 * Slides Obj back and forth along its local x axis while spinning it about z, like a rolling
 * barrel. Move_Right and Move_Left each start an eight-second linear iTween toward one end. Each
 * names the other as the OnComplete callback on this object, so once Start calls Move_Right the
 * two alternate forever. IsRight records which leg is running, and Update reads it every frame to
 * choose the spin direction.
 */
using UnityEngine;

public class BarrelsRotate : MonoBehaviour {


    public GameObject Obj;

    public Vector3 Init_Pos, EndPos;

    public bool IsRight;

    public float TyreSpeed;

    // Use this for initialization
    void Start() {

        Move_Right();

    }


    void Move_Right() {

        IsRight = true;
        // Only x is tweened, so Obj keeps its own local y and z throughout.
        iTween.MoveTo(Obj.gameObject, iTween.Hash("x", Init_Pos.x,
                                                               "delay", 0f,
                                                               "time", 8f,
                                                               "islocal", true,
                                                               "easetype", iTween.EaseType.linear,
                                                               "OnComplete", "Move_Left",
                                                               "oncompletetarget", gameObject));


    }


    void Move_Left() {

        IsRight = false;
        iTween.MoveTo(Obj.gameObject, iTween.Hash("x", EndPos.x,
                                                               "delay", 0f,
                                                               "time", 8f,
                                                               "islocal", true,
                                                               "easetype", iTween.EaseType.linear,
                                                               "OnComplete", "Move_Right",
                                                               "oncompletetarget", gameObject));

    }


    // Update is called once per frame
    void Update() {


        if (IsRight) {

            // TyreSpeed is degrees per frame, not per second, so the spin rate follows the frame
            // rate: 2 at 60 fps is 120 degrees a second.
            Obj.gameObject.transform.Rotate(0, 0, -TyreSpeed);
        }
        else {

            Obj.gameObject.transform.Rotate(0, 0, TyreSpeed);
        }

    }
}
