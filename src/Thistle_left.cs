/*
 * Keeps a set of thorns on the left edge that slides in from x -6.68 to -5.68 and back. Each
 * appearance hides all thorns, then draws ThornL_n different slots from an index pool and shows
 * each at a random height inside that slot's band. Thorns come out on enable, and whenever
 * PlayerCtrl.P_direction is negative while none are out. They retract, with colliders off, when
 * the Player enters this trigger, or on Skill_turn while ThistleCtrl.P_direction is negative.
 */
using UnityEngine;
using System.Collections.Generic;

public class Thistle_left : MonoBehaviour {
    public GameObject[] Thorns;
    public GameObject[] Dangers;
    public static int ThornL_n;

    private List<int> Thorn_range = new List<int>();

    private float range_y;
    private bool bo_thorn;

    private void Date_Initial() {
        transform.localPosition = new Vector3(-6.68f, 0.912f, 0);

        // Thorns per appearance. It must be at most 6, the pool size, since each pick removes an
        // index.
        ThornL_n = 3;
        Thorn_range.Clear();
        for(int i = 0; i < 6; i++) {
            Thorn_range.Add(i);
        }

        foreach(GameObject obj in Thorns) {
            obj.SetActive(false);
        }
    }

    private void Date_Up() {
    }

    void OnEnable() {
        GameEventManager.Skill_turn += Skill_turn;
        Date_Initial();
        Thorn_appear();
    }


    void OnDisable() {
        GameEventManager.Skill_turn -= Skill_turn;
        iTween.Stop(gameObject,true);
    }


    private void Skill_turn() {        
        if(ThistleCtrl.P_direction < 0) {
            Thorn_disappear();
        }
    }

    void Update() {
        if(PlayerCtrl.P_direction < 0 && !bo_thorn) {
            Thorn_appear();
        }
    }


    /// <summary>
    /// 刺出现
    /// </summary>
    private void Thorn_appear() {
        Thorn_Clear();

        // A removed index cannot be drawn again, so three picks from 0 to 5 always give three
        // different bands.
        for(int i = 0; i < ThornL_n; i++) {
            //在集合内选一个数  
            int num = Random.Range(0, Thorn_range.Count);

            switch(Thorn_range[num]) {
                case 0:
                    range_y = 1.78f;
                    break;
                case 1:
                    range_y = Random.Range(0.75f, 1.1f);
                    break;
                case 2:
                    range_y = Random.Range(0, 0.4f);
                    break;
                case 3:
                    range_y = Random.Range(-0.9f, -0.3f);
                    break;
                case 4:
                    range_y = Random.Range(-1.7f, -1f);
                    break;
                case 5:
                    range_y = Random.Range(-3.2f, -2.2f);
                    break;
            }

            // Only y is randomized; the thorn keeps its own x.
            Thorns[Thorn_range[num]].transform.localPosition = new Vector3(Thorns[Thorn_range[num]].transform.localPosition.x, range_y, 0.01f);//设置位置
            Thorns[Thorn_range[num]].SetActive(true);
            Thorns[Thorn_range[num]].collider.enabled = true;//开启碰撞器
            Thorn_range.RemoveAt(num);//移除已选择的
        }

        // A 1-unit slide at speed 4 takes 0.25 s.
        iTween.MoveTo(gameObject, iTween.Hash(
                        "x", -5.68f,
                        "speed", 4,
                        "easetype", iTween.EaseType.linear,
                        "islocal", true));

        bo_thorn = true;
    }

    /// <summary>
    /// 刺消失
    /// </summary>
    private void Thorn_disappear() {
        // Retracted thorns stay visible but harmless until Thorn_Clear hides them at the next
        // appearance.
        foreach(GameObject obj in Thorns) {
            obj.collider.enabled = false;//关闭碰撞器
        }

        // Cancels a slide-in that is still running so it does not fight the slide-out.
        iTween.Stop(gameObject);
        iTween.MoveTo(gameObject, iTween.Hash(
                        "x", -6.68f,
                        "speed", 4,
                        "easetype", iTween.EaseType.linear,
                        "islocal", true));

        // Refilled here because Thorn_appear only draws from the pool and never restores it.
        Thorn_range.Clear();
        for(int i = 0; i < 6; i++) {
            Thorn_range.Add(i);
        }

        bo_thorn = false;
    }


    private void Thorn_Clear() {
        foreach(GameObject obj in Thorns) {
            obj.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other) {
        if(other.tag == "Player") {
            Thorn_disappear();
        }
    }
}
