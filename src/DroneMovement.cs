/*
 * Moves this object along world x between Init_Pos.x and EndPos.x forever in linear legs of eight
 * seconds. OnComplete switches between the two methods. At the start of each leg the body tilts
 * around z to plus or minus 5 and then back to 0. IsRight records the current leg, and Update
 * spins every tire in the matching direction.
 */
using UnityEngine;

public class DroneMovement : MonoBehaviour
{

    public Vector3 Init_Pos;
    public Vector3 EndPos;
    public GameObject[] Tyres;
    public bool IsRight;
    public float TyreSpeed;

    // Use this for initialization
    void Start()
    {
        Move_Right();
    }

    void Move_Right()
    {
        IsRight = true;
        iTween.MoveTo(gameObject, iTween.Hash("x", Init_Pos.x, "delay", 0.0f, "time", 8.0f, "easetype", iTween.EaseType.linear, "OnComplete", "Move_Left", "oncompletetarget", gameObject));

        //Rotation
        iTween.RotateTo(gameObject, iTween.Hash("z", 5.0f, "delay", 0.0f, "time", 0.75f, "easetype", iTween.EaseType.linear));
        // The return tween begins at 0.65 s, before the 0.75 s tilt ends, and takes 0.5 s, so the
        // body is upright again about 1.15 s into the leg.
        iTween.RotateTo(gameObject, iTween.Hash("z", 0.0f, "delay", 0.65f, "time", 0.5f, "easetype", iTween.EaseType.linear));
    }

    void Move_Left()
    {
        IsRight = false;
        iTween.MoveTo(gameObject, iTween.Hash("x", EndPos.x, "delay", 0.0f, "time", 8.0f, "easetype", iTween.EaseType.linear, "OnComplete", "Move_Right", "oncompletetarget", gameObject));

        //Rotation
        iTween.RotateTo(gameObject, iTween.Hash("z", -5.0f, "delay", 0.0f, "time", 0.75f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0.0f, "delay", 0.65f, "time", 0.5f, "easetype", iTween.EaseType.linear));
    }

    void Update()
    {
        for (int i = 0; i < Tyres.Length; i++)
        {
            if (IsRight)
            {
                // The rotation is a fixed number of degrees per frame, so the spin rate depends on
                // frame rate: a TyreSpeed of 5 at 60 fps turns 300 degrees a second.
                Tyres[i].gameObject.transform.Rotate(0.0f, 0.0f, TyreSpeed);
            }
            else
            {
                Tyres[i].gameObject.transform.Rotate(0.0f, 0.0f, -TyreSpeed);
            }
        }
    }
}
