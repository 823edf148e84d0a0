/*
 * Fires one ray from the camera each time fire is called and updates GameManager's state. It takes
 * its starting ammo from GameManager's per-level table in Start. A hit bottle is broken and
 * counted, and GameManager then checks the targets. Emptying the magazine offers a bullet resume
 * the first time and fails the level after that.
 */
using UnityEngine;

/// <summary>
/// Sits on the game camera: each shot uses one bullet and breaks the bottle straight ahead.
/// </summary>
public class genericShooter : MonoBehaviour
{
    public static genericShooter Instance;
    public int currentammo;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // GameManager.Awake has set Level_Present by now.
        currentammo = GameManager.Instance.Bullets_Values[GameManager.Level_Present - 1];
        // From_Bullets is cleared for the new level, so only a fail caused here sets it.
        StaticVariables.From_Bullets = false;
    }

    public void fire()
    {
        // With no bullets left, fire does nothing: no sound, no ray and no state change.
        if (currentammo <= 0)
        {
            return;
        }
        currentammo--;
        GameManager.Instance.BulletsShow_Text.text = "" + currentammo;

        RaycastHit hit;
        // Only the first collider along the ray is tested, so anything that is not a bottle
        // standing in front of one blocks the shot.
        if (Physics.Raycast(transform.position, transform.forward, out hit))
        {
            GameObject _bottle = hit.collider.gameObject;
            if (_bottle.CompareTag("Bottle") || _bottle.CompareTag("BottleRigid"))
            {
                GameManager.Instance.GlassBreak_Sound.Play();
                // The colour is read before the bottle is deactivated, so the broken pieces match
                // it.
                GameManager.Instance.InstanPrefabBroke(_bottle, _bottle.GetComponent<Renderer>().material.color);
                _bottle.SetActive(false);
                GameManager.Instance.ShotBottlesCount++;
                GameManager.Instance.Check_Targets();
            }
        }

        // This runs after Check_Targets, so a last bullet that clears the final bottle can move
        // the state away from InGame and skip both the resume and the fail.
        if (currentammo <= 0 && GameManager.Instance.Check_GameState == GameManager.GameStates.InGame)
        {
            // Once_BulletResume is static, so the single resume lasts across scene loads until
            // something clears it.
            if (!StaticVariables.Once_BulletResume)
            {
                StaticVariables.Once_BulletResume = true;
                GameManager.Instance.Check_GameState = GameManager.GameStates.Resume;
                GameManager.Instance.ResumePopups_M(0);
            }
            else
            {
                StaticVariables.From_Bullets = true;
                GameManager.Instance.Check_GameState = GameManager.GameStates.LevelFail;
                GameManager.Instance.LevelFail_M();
            }
        }
    }
}
