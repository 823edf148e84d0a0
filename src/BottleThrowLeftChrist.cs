/*
 * Throws the child bottles of Parent_Bottles one at a time on a timer, then resets them all for
 * another round. Start gathers and hides the children, saves the parent's position and schedules
 * JumpOver. Each JumpOver in the InGame state shows the next bottle, gives it a Rigidbody and
 * pushes it up and to the left, while currValue counts the bottles thrown so far.
 */
using UnityEngine;

public class BottleThrowLeftChrist : MonoBehaviour {


    public GameObject Parent_Bottles;
    public GameObject[] _Bottles;
    public float Thrust;
    public float LeftForce;
    public GameObject CurrentBottle;

    public int currValue;
    Vector3 FirstPlace;
    // Use this for initialization
    void Start() {

        _Bottles = new GameObject[Parent_Bottles.transform.childCount];
        for (int i = 0; i < Parent_Bottles.transform.childCount; i++) {

            _Bottles[i] = Parent_Bottles.transform.GetChild(i).gameObject;
            _Bottles[i].SetActive(false);

        }
        FirstPlace = new Vector3(Parent_Bottles.transform.position.x, Parent_Bottles.transform.position.y, Parent_Bottles.transform.position.z);

        currValue = 0;

        // The first tick comes after 2 s and then every 3 s; with five bottles a round is five
        // throws plus one reset tick, 18 s in all.
        InvokeRepeating("JumpOver", 2, 3);
    }



    void JumpOver() {


        // Ticks outside InGame return before currValue changes, so a pause never skips a bottle.
        if (GameManager.Instance.Check_GameState != GameManager.GameStates.InGame) {
            return;

        }



        // On the tick after the last bottle, all are reset and the index goes back to 0.
        if (currValue == _Bottles.Length) {
            Parent_Bottles.transform.position = FirstPlace;
            MySystem.MyDebug.Log("myplace:: " + FirstPlace);
            MySystem.MyDebug.Log("BOTTLESLENGTH:: " + _Bottles.Length);
            for (int i = 0; i < _Bottles.Length; i++) {
                Destroy(_Bottles[i].gameObject.GetComponent<Rigidbody>());

                _Bottles[i].transform.localPosition = new Vector3(0, 0, 0);
                _Bottles[i].transform.localRotation = Quaternion.identity;
                _Bottles[i].SetActive(false);

                // Renderer and collider are switched back on so a bottle that had them turned off
                // shows and collides again in the next round.
                _Bottles[i].GetComponent<MeshRenderer>().enabled = true;
                _Bottles[i].GetComponent<Collider>().enabled = true;

                MySystem.MyDebug.Log("myplace:: " + FirstPlace);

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

            // AddRelativeForce reads the thrower's up and right vectors as directions in the
            // bottle's own axes.
            CurrentBottle.gameObject.GetComponent<Rigidbody>().AddRelativeForce(transform.up * Thrust);
            CurrentBottle.gameObject.GetComponent<Rigidbody>().AddRelativeForce(-transform.right * LeftForce);
           CurrentBottle.gameObject.GetComponent<Rigidbody>().drag = 1.2f;
            GameManager.Instance.PageScale_Sound.Play();

        }


        currValue++;

    }

    void AddDrag_value()
    {



    }





}
