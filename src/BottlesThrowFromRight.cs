/*
 * Launches the child bottles of Parent_Bottles one per tick, pushing each up and toward the
 * thrower's left, then returns them all for another round. Awake saves the parent's position, and
 * Start collects and hides the children and schedules JumpOver every 4 s after a 2 s wait.
 * currValue counts throws until the tick after the last one resets them.
 */
using UnityEngine;

public class BottlesThrowFromRight : MonoBehaviour {


    public GameObject Parent_Bottles;
    public GameObject[] _Bottles;
    public float Thrust;
    public float SideForce;
    public GameObject CurrentBottle;

    public int currValue;
    public Vector3 FirstPlace;
    // Use this for initialization

    void Awake() {


        // Taken in Awake, so it overwrites any FirstPlace set in the Inspector and records the
        // parent before any Start in the scene runs.
        FirstPlace = new Vector3(Parent_Bottles.transform.position.x, Parent_Bottles.transform.position.y, Parent_Bottles.transform.position.z);

        MySystem.MyDebug.Log("myplaceStart:: " + FirstPlace);
    }

    void Start() {

        _Bottles = new GameObject[Parent_Bottles.transform.childCount];
        for (int i = 0; i < Parent_Bottles.transform.childCount; i++) {

            _Bottles[i] = Parent_Bottles.transform.GetChild(i).gameObject;
            _Bottles[i].SetActive(false);

           
          

        }
        currValue = 0;
       

        InvokeRepeating("JumpOver", 2, 4);


    }



    void JumpOver() {


        // Returns before currValue changes, so ticks outside InGame neither throw nor skip a
        // bottle.
        if (GameManager.Instance.Check_GameState != GameManager.GameStates.InGame) {
            return;

        }


        if (currValue == _Bottles.Length) {


            // Restores the world position saved in Awake.
            Parent_Bottles.transform.position = FirstPlace;

            MySystem.MyDebug.Log("myplaceReset:: " + FirstPlace);


            for (int i = 0; i < _Bottles.Length; i++) {

                Destroy(_Bottles[i].gameObject.GetComponent<Rigidbody>());


                // The local pose is zeroed so each bottle restarts at the parent's origin, which
                // was just put back at FirstPlace.
                _Bottles[i].transform.localPosition = new Vector3(0, 0, 0);
                _Bottles[i].transform.localRotation = Quaternion.identity;
                _Bottles[i].SetActive(false);



                _Bottles[i].GetComponent<MeshRenderer>().enabled = true;
                _Bottles[i].GetComponent<Collider>().enabled = true;

            }

            currValue = 0;

            MySystem.MyDebug.Log("Loop over Bottles");

            return;
        }

        MySystem.MyDebug.Log("CurValue::" + currValue);

        _Bottles[currValue].gameObject.SetActive(true);

        CurrentBottle = _Bottles[currValue].gameObject;

        if (CurrentBottle.GetType() != typeof(Rigidbody)) {
            CurrentBottle.AddComponent<Rigidbody>();
        }

        if (CurrentBottle != null) {
            // The integer overload has an exclusive maximum, so the push is 780 to 849 and
            // overwrites the Inspector value on every throw.
            SideForce = Random.Range(780, 850);
            
            CurrentBottle.gameObject.GetComponent<Rigidbody>().AddRelativeForce(transform.up * Thrust);
            CurrentBottle.gameObject.GetComponent<Rigidbody>().AddRelativeForce(-transform.right * SideForce);
          
            CurrentBottle.GetComponent<Rigidbody>().drag = 1.5f;

            GameManager.Instance.PageScale_Sound.Play();

          

        }

        currValue++;

    }





}
