/*
 * Launches the children of Parent_Bottles one at a time with physics forces, one every 2.5 seconds
 * while the game is in the InGame state, and resets them all once every child has been thrown.
 * Start caches and hides the children, records the parent's world position and schedules JumpOver
 * to repeat. Each JumpOver call either throws the child at currValue or, when currValue has
 * reached the end, strips the Rigidbodies and puts every child back. currValue is the only state
 * carried from one call to the next.
 */
using UnityEngine;
using MySystem;

public class BottleThrowRightChrist : MonoBehaviour
{
    public GameObject Parent_Bottles;
    /// <summary>
    /// Rebuilt from the children in Start, so anything assigned in the inspector is replaced.
    /// </summary>
    public GameObject[] _Bottles;
    public float Thrust, SideForce;
    public GameObject CurrentBottle;
    /// <summary>
    /// Index of the next child to throw, from 0 to _Bottles.Length; a value equal to the length
    /// triggers the reset pass instead of a throw.
    /// </summary>
    public int currValue;

    Vector3 InitialPlace;

    // Use this for initialization
    void Start()
    {
        _Bottles = new GameObject[Parent_Bottles.transform.childCount];

        for (int i = 0; i < Parent_Bottles.transform.childCount; i++)
        {
            _Bottles[i] = Parent_Bottles.transform.GetChild(i).gameObject;
            _Bottles[i].SetActive(false);
        }

        InitialPlace = new Vector3(Parent_Bottles.transform.position.x, Parent_Bottles.transform.position.y, Parent_Bottles.transform.position.z);
        currValue = 0;
        // The repeating call keeps firing outside InGame, but those calls do nothing, so the cycle
        // pauses rather than stops.
        InvokeRepeating("JumpOver", 2.0f, 2.5f);
    }

    void JumpOver()
    {
        if (GameManager.Instance.Check_GameState == GameManager.GameStates.InGame)
        {

            // With 4 children, calls one to four throw children 0 to 3, the fifth call only
            // resets, and the sixth throws child 0 again, so a full cycle takes Length + 1 calls.
            if (currValue == _Bottles.Length)
            {
                Parent_Bottles.transform.position = InitialPlace;

                MySystem.MyDebug.Log("myplace:: " + InitialPlace);
                #region Checking

                for (int g = 0; g < _Bottles.Length; g++)
                {
                    // Removing the Rigidbody stops the child from falling after the reset, and the
                    // next throw adds a fresh one.
                    Destroy(_Bottles[g].gameObject.GetComponent<Rigidbody>());

                    _Bottles[g].transform.localPosition = new Vector3(0, 0, 0);
                    _Bottles[g].transform.localRotation = Quaternion.identity;
                    _Bottles[g].SetActive(false);
                    // The renderer and collider are switched back on so each reset child is
                    // visible and solid for its next throw, whatever state it ended in.
                    _Bottles[g].GetComponent<MeshRenderer>().enabled = true;
                    _Bottles[g].GetComponent<Collider>().enabled = true;
                }
                #endregion

                currValue = 0;
                MySystem.MyDebug.Log("loop of Bottles");
                return;
            }

            MySystem.MyDebug.Log("CurValue::" + currValue);
            _Bottles[currValue].gameObject.SetActive(true);
            CurrentBottle = _Bottles[currValue].gameObject;
            if (CurrentBottle.GetType() != typeof(Rigidbody))
            {
                CurrentBottle.AddComponent<Rigidbody>();
            }
            if (CurrentBottle != null)
            {
                // The integer overload of Random.Range is used, so SideForce is a whole number
                // from 750 to 849.
                SideForce = Random.Range(750, 850);
                // AddRelativeForce reads the vector in the bottle's own axes, so this thrower's up
                // and right vectors are applied in the bottle's frame.
                CurrentBottle.gameObject.GetComponent<Rigidbody>().AddRelativeForce(transform.up * Thrust);
                CurrentBottle.gameObject.GetComponent<Rigidbody>().AddRelativeForce(transform.right * SideForce);
                CurrentBottle.gameObject.GetComponent<Rigidbody>().drag = 1.2f;
                GameManager.Instance.PageScale_Sound.Play();
            }

            currValue++;
        }

    }
}
