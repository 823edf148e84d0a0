/*
 * Slides this object along its local x axis between X1_Val and X2_Val forever. Each one-second
 * linear tween starts after delayVal and calls the opposite method when done. Start sets Doors to
 * this object, which replaces any inspector value.
 */
using UnityEngine;

public class DoorsDrag : MonoBehaviour
{
    public GameObject Doors;
    public float X1_Val;
    public float X2_Val;
    public float delayVal;
    void Start()
    {
        Doors = this.gameObject;
        MoveRight();
    }

    void MoveRight()
    {
        iTween.MoveTo(Doors.gameObject, iTween.Hash("x", X1_Val, "delay", delayVal, "time", 1.0f, "islocal", true, "easetype", iTween.EaseType.linear, "OnComplete", "MoveLeft", "OnCompleteTarget", gameObject));
    }

    void MoveLeft()
    {
        iTween.MoveTo(Doors.gameObject, iTween.Hash("x", X2_Val, "delay", delayVal, "time", 1.0f, "islocal", true, "easetype", iTween.EaseType.linear, "OnComplete", "MoveRight", "OnCompleteTarget", gameObject));
    }
}
