/*
 * Moves Obj along world x between Init_Pos.x and EndPos.x forever in linear legs of eight seconds.
 * Each leg's OnComplete calls the opposite method on this object.
 */
using UnityEngine;

public class MoveHereThere : MonoBehaviour
{

    public GameObject Obj;
    public Vector3 Init_Pos;
    public Vector3 EndPos;
    public GameObject[] Tyres;
    /// <summary>
    /// True on the leg toward Init_Pos.x. Update spins every tire by TyreSpeed degrees per frame
    /// around z, positive on that leg and negative on the leg back.
    /// </summary>
    public bool IsRight;
    public float TyreSpeed;

    void Start()
    {
        Move_Right();
    }

    void Move_Right()
    {
        IsRight = true;
        iTween.MoveTo(Obj.gameObject, iTween.Hash("x", Init_Pos.x, "delay", 0.0f, "time", 8.0f, "easetype", iTween.EaseType.linear, "OnComplete", "Move_Left", "oncompletetarget", gameObject));
    }

    void Move_Left()
    {
        IsRight = false;
        iTween.MoveTo(Obj.gameObject, iTween.Hash("x", EndPos.x, "delay", 0.0f, "time", 8.0f, "easetype", iTween.EaseType.linear, "OnComplete", "Move_Right", "oncompletetarget", gameObject));
    }

    void Update()
    {
        for (int i = 0; i < Tyres.Length; i++)
        {
            if (IsRight)
            {
                Tyres[i].gameObject.transform.Rotate(0.0f, 0.0f, TyreSpeed);
            }
            else
            {
                Tyres[i].gameObject.transform.Rotate(0.0f, 0.0f, -TyreSpeed);
            }
        }
    }
}
