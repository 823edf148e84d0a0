/*
 * Moves the tutorial hand to local x 200 and back in a ping-pong loop, taking Time_ seconds per
 * leg after Delay_.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour
{
    public GameObject HandImage;
    public GameObject SwipeCam_Text, Shoot_Text;
    public float Time_;
    public float Delay_;
    // Use this for initialization
    void Start()
    {
        iTween.MoveTo(HandImage.gameObject, iTween.Hash("x", 200f, "time", Time_, "delay", Delay_, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }
}
