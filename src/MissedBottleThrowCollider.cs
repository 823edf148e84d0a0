/*
 * When an object tagged "Bottle" or "BottleRigid" hits this collider, plays the glass-fall sound,
 * hides the bottle and asks GameManager to spawn the broken-bottle prefab using the bottle's
 * object and material color. Other objects that collide are ignored.
 */
using UnityEngine;

public class MissedBottleThrowCollider : MonoBehaviour
{

    public GameObject MyHit_GameObject;
    public Color MyHitColor;

    void OnCollisionEnter(Collision Collided_Bottle)
    {
        if ( Collided_Bottle.gameObject.CompareTag("Bottle") ||  Collided_Bottle.gameObject.CompareTag("BottleRigid"))
        {
            GameManager.Instance.GlassFallDown_Sound.Play();
            Collided_Bottle.gameObject.SetActive(false);
            
            MySystem.MyDebug.Log("False::BreakEffect" + Collided_Bottle.gameObject.tag);			
            MyHit_GameObject = Collided_Bottle.transform.gameObject;
            MyHitColor = Collided_Bottle.transform.gameObject.GetComponent<Renderer>().material.color;
            GameManager.Instance.InstanPrefabBroke(MyHit_GameObject,MyHitColor);
        }
    }
}
