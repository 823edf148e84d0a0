/*
 * Moves Obj along world x between Init_Pos.x and EndPos.x forever. TyreMoveSpeed is each leg's
 * duration in seconds, so a larger value means slower travel. OnComplete callbacks switch between
 * the two methods.
 */
using UnityEngine;

public class WheelMoveRotate : MonoBehaviour
{

    public GameObject Obj;
    public Vector3 Init_Pos;
    public Vector3 EndPos;
    public GameObject[] Tyres;
    public bool IsRight;
    public float TyreMoveSpeed,TyreRot_XSpeed,TyreRot_YSpeed,TyreRot_Speed;

    void Start()
    {
        Move_Right();
    }

    void Move_Right()
    {
        // IsRight is false on the leg toward Init_Pos.x and true on the leg toward EndPos.x.
        IsRight = false;
        iTween.MoveTo(Obj.gameObject, iTween.Hash("x", Init_Pos.x, "delay", 0.0f, "time", TyreMoveSpeed, "easetype", iTween.EaseType.linear, "OnComplete", "Move_Left", "oncompletetarget", gameObject));
    }

    void Move_Left()
    {
        IsRight = true;
        iTween.MoveTo(Obj.gameObject, iTween.Hash("x", EndPos.x, "delay", 0.0f, "time", TyreMoveSpeed, "easetype", iTween.EaseType.linear, "OnComplete", "Move_Right", "oncompletetarget", gameObject));
    }

    void Update()
    {
        // Each frame every tire turns by the three TyreRot values in degrees, with all three
        // negated while IsRight is false, so the spin rate depends on frame rate.
        if (IsRight)
        {
            for (int i = 0; i < Tyres.Length; i++)
            {
                Tyres[i].gameObject.transform.Rotate(TyreRot_XSpeed, TyreRot_YSpeed, TyreRot_Speed);
            }
        }
        else
        {
            for (int i = 0; i < Tyres.Length; i++)
            {
                Tyres[i].gameObject.transform.Rotate(-TyreRot_XSpeed, -TyreRot_YSpeed, -TyreRot_Speed);
            }
        }
    }
}
