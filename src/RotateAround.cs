using UnityEngine;

public class RotateAround : MonoBehaviour
{
    public GameObject Obj;
    public Vector3 Rot;
    // Update is called once per frame
    void Update()
    {
        // Rot is in degrees per frame about Obj's local axes, so the speed follows the frame rate.
        Obj.gameObject.transform.Rotate(Rot.x, Rot.y, Rot.z);
    }
}
