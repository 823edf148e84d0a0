/*
 * In Awake, gives each child of Parent_Peices a Rigidbody and an explosion push of random strength
 * between 300 and 700 from the parent's position with radius 120, so the pieces scatter as soon as
 * the object exists. Because Awake runs during Instantiate, _Pieces is already filled when a
 * spawner calls ShowSameMat to give every piece one color.
 */
using UnityEngine;

public class PiecesEffect : MonoBehaviour
{

    public GameObject Parent_Peices;
    public GameObject[] _Pieces;

    void Awake()
    {
        _Pieces = new GameObject[Parent_Peices.transform.childCount];

        for (int i = 0; i < Parent_Peices.transform.childCount; i++)
        {
            _Pieces[i] = Parent_Peices.transform.GetChild(i).gameObject;
            _Pieces[i].AddComponent<Rigidbody>();
            _Pieces[i].GetComponent<Rigidbody>().AddExplosionForce(Random.Range(300.0f, 700.0f), Parent_Peices.transform.position, 120.0f);
        }
    }

    public void ShowSameMat(Color MyColor)
    {
        for (int i = 0; i < _Pieces.Length; i++)
        {
            _Pieces[i].GetComponent<Renderer>().material.color = MyColor;
        }
    }
}
