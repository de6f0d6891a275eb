/*
 * Turns player contact with parts of the boss into either a scoring hit or shared attack-range
 * flags, chosen per instance by style. A behurt instance scores on a physical collision only while
 * PlayerCtrl.S_crashtime is positive: it adds 10 to DateCtrl.Score and raises the Boss_behurt
 * event. Attack1 and attack2 instances are trigger zones that hold their flag true while a living
 * player is inside.
 */
using UnityEngine;

public class Boss_Trigger : MonoBehaviour {
    public enum trigger
    {
        behurt,
        attack1,
        attack2
    }

    public trigger style = trigger.behurt;
    /// <summary>
    /// Static, so all instances share them; enabling any instance, or a game over, clears both.
    /// </summary>
    public static bool bo_attack1 = false;
    public static bool bo_attack2 = false;
    public int i = 0;

    #region Initial
    private void OnEnable()
    {
        GameEventManager.GameOver += GameOver;
        bo_attack1 = false;
        bo_attack2 = false;
    }

    private void OnDisable()
    {
        GameEventManager.GameOver -= GameOver;
    }
    #endregion

    private void GameOver()
    {
        bo_attack1 = false;
        bo_attack2 = false;
        Boss_Stage2.bo_skill_web = false;
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player" && PlayerCtrl.bo_alive)
        {
            if (style == trigger.behurt)
            {
                if (PlayerCtrl.S_crashtime > 0)
                {
                    // i counts this instance's hits alone, so the log reads 10, 20, 30 regardless
                    // of DateCtrl.Score.
                    Debug.Log("Score :" + 10 * ++i);
                    DateCtrl.Score += 10;
                    GameEventManager.TriggerBoss_behurt();
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            if(style == trigger.attack1 && PlayerCtrl.bo_alive)
            {
                bo_attack1 = true;
            }
            if (style == trigger.attack2 && PlayerCtrl.bo_alive)
            {
                bo_attack2 = true;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            if (style == trigger.attack1)
            {
                bo_attack1 = false;
            }
            if (style == trigger.attack2)
            {
                bo_attack2 = false;
            }
        }
    }
}
