/*
 * Moves Obj back and forth forever between Init_Pos and EndPos in local space using iTween tweens.
 * Each tween's OnComplete names the opposite method on this object, so Move_Right and Move_Left
 * keep calling each other, and each leg waits m_delay and then lasts m_Time seconds.
 */
using UnityEngine;

public class BoxDoorMove : MonoBehaviour
{

    public GameObject Obj;
    public Vector3 Init_Pos;
    public Vector3 EndPos;
    public float m_Time;
    public float m_delay;
    public iTween.EaseType ease_Type;

    // Use this for initialization
    void Start()
    {
        Move_Right();
    }

    void Move_Right()
    {
        iTween.MoveTo(Obj.gameObject, iTween.Hash("x", Init_Pos.x, "y", Init_Pos.y, "z", Init_Pos.z, "delay", m_delay, "time", m_Time, "islocal", true, "easetype", ease_Type, "OnComplete", "Move_Left", "oncompletetarget", gameObject));
    }

    void Move_Left()
    {
        iTween.MoveTo(Obj.gameObject, iTween.Hash("x", EndPos.x, "y", EndPos.y, "z", EndPos.z, "delay", m_delay, "time", m_Time, "islocal", true, "easetype", ease_Type, "OnComplete", "Move_Right", "oncompletetarget", gameObject));
    }
}
