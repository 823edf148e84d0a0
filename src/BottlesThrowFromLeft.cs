/*
 * Launches the child bottles of Parent_Bottles one per tick from the left, then resets them for
 * the next round. Start collects and hides the children, saves the parent's position as the reset
 * point and schedules JumpOver every 4 s after a 2 s wait. Each JumpOver in the InGame state
 * throws bottle currValue; the tick after the last throw puts everything back instead of throwing.
 */
using UnityEngine;

public class BottlesThrowFromLeft : MonoBehaviour {


    public GameObject Parent_Bottles;
    public GameObject[] _Bottles;
    public float Thrust;
    public float SideForce;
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
        //First Place As the Empety Object Place
        FirstPlace = new Vector3(Parent_Bottles.transform.position.x, Parent_Bottles.transform.position.y, Parent_Bottles.transform.position.z);

        MySystem.MyDebug.Log("myplaceStart:: " + FirstPlace);
        currValue = 0;

        InvokeRepeating("JumpOver", 2, 4);
    }



    void JumpOver() {

        if (GameManager.Instance.Check_GameState != GameManager.GameStates.InGame) {
            return;

        }


        // With an empty parent the length is 0, so every tick takes this reset branch and nothing
        // is thrown.
        if (currValue == _Bottles.Length) {
            Parent_Bottles.transform.position = FirstPlace;
            MySystem.MyDebug.Log("myplace:: " + FirstPlace);
            for (int i = 0; i < _Bottles.Length; i++) {
                Destroy(_Bottles[i].gameObject.GetComponent<Rigidbody>());

                _Bottles[i].transform.localPosition = new Vector3(0, 0, 0);
                _Bottles[i].transform.localRotation = Quaternion.identity;
                _Bottles[i].SetActive(false);

                // Renderer and collider are switched back on so bottles that had them turned off
                // show and collide again.
                _Bottles[i].GetComponent<MeshRenderer>().enabled = true;
                _Bottles[i].GetComponent<Collider>().enabled = true;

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
            // Int arguments select the integer overload, whose upper bound is exclusive, so the
            // push is 750 to 849 and replaces any value set in the Inspector.
            SideForce = Random.Range(750, 850);

            CurrentBottle.gameObject.GetComponent<Rigidbody>().AddRelativeForce(transform.up * Thrust);
            CurrentBottle.gameObject.GetComponent<Rigidbody>().AddRelativeForce(transform.right * SideForce);

            CurrentBottle.gameObject.GetComponent<Rigidbody>().drag = 1.2f;

            GameManager.Instance.PageScale_Sound.Play();
        }

        currValue++;

    }





}
