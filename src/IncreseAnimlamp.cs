/*
 * Makes a point light pulse: iTween.ValueTo moves a value from 5 to 10 and back in a ping-pong
 * loop, calling UpdateScrollVal on each step to set the light's intensity. My_Time_F is the number
 * of seconds per leg, and Instance finds the component in the scene on first use.
 */
using UnityEngine;

public class IncreseAnimlamp : MonoBehaviour
{
    public static IncreseAnimlamp _Instance = null;
    public Light My_PointLight;
    public float My_Time_F;

    public static IncreseAnimlamp Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(IncreseAnimlamp)) as IncreseAnimlamp;
            }
            return _Instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        My_PointLight = My_PointLight.GetComponent<Light>();
        Update_Lamp();
    }

    public void UpdateScrollVal(float val)
    {
        My_PointLight.intensity = val;
    }


    void Update_Lamp()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 5f, "to", 10f, "onupdate", "UpdateScrollVal",
                                                "time", My_Time_F, "delay", 0, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
    }
}
