/*
 * Throws the child bottles of Parent_Bottles one by one on a timer and resets them for another
 * round. Awake fixes the reset position, and Start gathers and hides the children and schedules
 * JumpOver. Each JumpOver in the InGame state activates the next bottle, gives it a Rigidbody and
 * pushes it up and toward the thrower's left, with currValue counting throws.
 */
using UnityEngine;

public class BottlesThrow : MonoBehaviour {


    public GameObject Parent_Bottles;
    public GameObject[] _Bottles;
    public float Thrust;
    public float SideForce;
    public GameObject CurrentBottle;

    public int currValue;
    Vector3 FirstPlace;
    // Use this for initialization

    void Awake() {

        // This is a fixed world position, not read from Parent_Bottles, so moving the parent in
        // the scene does not change where each round restarts.
        FirstPlace = new Vector3(-6.7f, -1.35f, 16.01f);
        MySystem.MyDebug.Log("myplaceStart:: " + FirstPlace);
    }

    void Start() {

        _Bottles = new GameObject[Parent_Bottles.transform.childCount];
        for (int i = 0; i < Parent_Bottles.transform.childCount; i++) {

            _Bottles[i] = Parent_Bottles.transform.GetChild(i).gameObject;
            _Bottles[i].SetActive(false);



         
        }
        currValue = 0;

        // The first tick comes after 2 s and then every 4 s; with four bottles a round is five
        // ticks, 20 s.
        InvokeRepeating("JumpOver", 2, 4);


    }



    void JumpOver() {

        // Returns before currValue changes, so ticks outside InGame throw nothing and lose no
        // bottle.
        if (GameManager.Instance.Check_GameState != GameManager.GameStates.InGame) {
            return;

        }



        // Resets on the tick after the last throw, so the last bottle flies like the others; a
        // throw waits for the next tick, as the removed Rigidbody goes only at the end of the frame.
        if (currValue == _Bottles.Length) {
            Parent_Bottles.transform.position = FirstPlace;
            MySystem.MyDebug.Log("myplace:: " + FirstPlace);
            for (int i = 0; i < _Bottles.Length; i++) {
                Destroy(_Bottles[i].gameObject.GetComponent<Rigidbody>());


                _Bottles[i].transform.localPosition = new Vector3(0, 0, 0);
                _Bottles[i].transform.localRotation = Quaternion.identity;
                _Bottles[i].SetActive(false);


            }
            currValue = 0;

            MySystem.MyDebug.Log("loop of Bottles");
            return;
        }

        MySystem.MyDebug.Log("CurValue::" + currValue);

        _Bottles[currValue].gameObject.SetActive(true);

        CurrentBottle = _Bottles[currValue].gameObject;

        if (CurrentBottle.GetType() != typeof(Rigidbody)) {
            CurrentBottle.AddComponent<Rigidbody>();
        }

        if (CurrentBottle != null) {

            CurrentBottle.gameObject.GetComponent<Rigidbody>().AddRelativeForce(transform.up * Thrust);
            CurrentBottle.gameObject.GetComponent<Rigidbody>().AddRelativeForce(-transform.right * SideForce);

        }

        currValue++;

    }





}
