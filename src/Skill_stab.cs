/*
 * Drives a foot object that bobs up and down through chained iTween moves, moves this object
 * toward the player's x while the foot is raised, and stabs down at intervals. The static AttackCD
 * counts down in Update. When it first drops below zero, Attack drives the foot to local y -7.5
 * and, on arrival, shakes the camera and plays a clip. It then waits, re-rolls the cooldown and
 * eases the foot back, after which bobbing resumes.
 */
using UnityEngine;
using System.Collections;

public class Skill_stab : MonoBehaviour {
    public GameObject Foot;

    static public float AttackCD;
    private Vector3 AttackP;

    public AudioClip M_stab0;

    private void OnEnable()
    {
        iTween.Stop(Foot);
        MoveDown();
        CSTransform.SetPositionY(Foot.transform,4.5f);
        // With stab_attackCD at 12, the first stab comes 12 to 18 seconds after enabling.
        AttackCD = Random.Range(SpiderCtrl.stab_attackCD, SpiderCtrl.stab_attackCD + 6);
    }

    private void Update()
    {
        if (PlayerCtrl.bo_alive == true)
        {
            // Attack sets AttackCD to -1 before its first yield, which fails both tests. The
            // countdown then stays frozen, and only one Attack starts until the coroutine re-rolls
            // it.
            if (AttackCD >= 0)
                AttackCD -= Time.deltaTime;
            else if (AttackCD > -1 && AttackCD < 0)
            {
                iTween.Stop(Foot);
                StartCoroutine("Attack");
            }

            // Bobbing keeps local y between -1.5 and -3, so this holds only while not stabbing. x
            // then moves 1 unit per second toward the player and stays near -2..2.
            if (Foot.transform.localPosition.y >= -3)
            {
                if (PlayerCtrl.P_P.x - transform.position.x >= 0)
                {
                    if (transform.position.x < 2)
                        transform.Translate(1 * Time.deltaTime, 0, 0);
                }
                else if (PlayerCtrl.P_P.x - transform.position.x < 0)
                {
                    if (transform.position.x >= -2)
                        transform.Translate(-1 * Time.deltaTime, 0, 0);
                }
            }
        }
    }

    private void MoveDown()
    {
        iTween.MoveTo(Foot, iTween.Hash(
            "y", Random.Range(-2.5f, -3),
            "islocal",true,
            "speed", 0.5f,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "MoveUp",
            "oncompletetarget", this.gameObject));
    }

    private void MoveUp()
    {
        iTween.MoveTo(Foot, iTween.Hash(
            "y", Random.Range(-1.5f, -2),
            "islocal", true,
            "speed",0.5f,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "MoveDown",
            "oncompletetarget", this.gameObject));
    }

    private void MP_stab0()
    {
        GameEventManager.TriggerCameraShake(0.2f);
        EffectMusicController.Instance.Play(M_stab0);
    }

    private IEnumerator Attack()
    {
        AttackCD = -1;
        AttackP = Foot.transform.localPosition;

        iTween.MoveTo(Foot, iTween.Hash(
            "x", AttackP.x - 1,
            "y", -7.5f,
            "islocal", true,
            "speed", 10,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "MP_stab0",
            "oncompletetarget", this.gameObject));

        // The wait is shorter when the player is left of the foot's world x.
        if (PlayerCtrl.P_P.x < Foot.transform.position.x)
        {
            yield return new WaitForSeconds(Random.Range(2f, 4f));
        }
        else
        {
            yield return new WaitForSeconds(Random.Range(4f, 8f));
        }

        AttackCD = Random.Range(SpiderCtrl.stab_attackCD, SpiderCtrl.stab_attackCD + 6);

        iTween.MoveTo(Foot, iTween.Hash(
            "position", AttackP,
            "islocal",true,
            "speed", 1,
            "easetype", iTween.EaseType.easeInOutBack,
            "oncomplete", "MoveDown",
            "oncompletetarget", this.gameObject));
    }
}
