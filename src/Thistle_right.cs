/*
 * Runs the thorn set on the right edge, which slides in from x 6.68 to 5.68 and back. Each
 * appearance shows ThornR_n thorns drawn without repeats from five height bands. Thorns come out
 * on enable, and whenever PlayerCtrl.P_direction is positive while none are out. Contact with the
 * Player, or a Skill_turn event while ThistleCtrl.P_direction is positive, retracts them with
 * colliders off.
 */
using UnityEngine;
using System.Collections.Generic;

public class Thistle_right : MonoBehaviour {
    public GameObject[] Thorns;
    public GameObject[] Dangers;
    public static int ThornR_n;

    private List<int> Thorn_range = new List<int>();

    private float range_y;
    private bool bo_thorn;

    private void Date_Initial() {
        transform.localPosition = new Vector3(6.68f, 0.424f, 0);

        // Must be at most 5 here, the pool size; a sixth draw would index an empty list.
        ThornR_n = 3;
        Thorn_range.Clear();
        for(int i = 0; i < 5; i++) {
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
        if(ThistleCtrl.P_direction > 0) {
            Thorn_disappear();
        }
    }

    void Update() {
        if(PlayerCtrl.P_direction > 0 && !bo_thorn) {
            Thorn_appear();
        }
    }


    /// <summary>
    /// 刺出现
    /// </summary>
    private void Thorn_appear() {
        Thorn_Clear();

        // Each pick removes its index, so after the first of three draws from 0 to 4, four bands
        // remain for the next.
        for(int i = 0; i < ThornR_n; i++) {
            //在集合内选一个数  
            int num = Random.Range(0, Thorn_range.Count);

            // The bands run from the top (case 0, y 1.5 to 2.3) down to the bottom (case 4, y -2.6
            // to -2.2).
            switch(Thorn_range[num]) {
                case 0:
                    range_y = Random.Range(1.5f, 2.3f);
                    break;
                case 1:
                    range_y = Random.Range(0.4f, 1f);
                    break;
                case 2:
                    range_y = Random.Range(-0.3f, 0.2f);
                    break;
                case 3:
                    range_y = Random.Range(-1.6f, -0.8f);
                    break;
                case 4:
                    range_y = Random.Range(-2.6f, -2.2f);
                    break;
            }

            Thorns[Thorn_range[num]].transform.localPosition = new Vector3(Thorns[Thorn_range[num]].transform.localPosition.x, range_y, 0.01f);//设置位置
            Thorns[Thorn_range[num]].SetActive(true);
            Thorns[Thorn_range[num]].collider.enabled = true;//开启碰撞器
            Thorn_range.RemoveAt(num);//移除已选择的
        }

        // Moving 1 unit at speed 4 takes 0.25 s; Thorn_disappear stops the slide if contact comes
        // first.
        iTween.MoveTo(gameObject, iTween.Hash(
                        "x", 5.68f,
                        "speed", 4,
                        "easetype", iTween.EaseType.linear,
                        "islocal", true));

        bo_thorn = true;
    }

    /// <summary>
    /// 刺消失
    /// </summary>
    private void Thorn_disappear() {
        // Colliders go off first so the retracting thorns stop colliding; they stay visible until
        // the next Thorn_Clear.
        foreach(GameObject obj in Thorns) {
            obj.collider.enabled = false;//关闭碰撞器
        }

        iTween.Stop(gameObject);
        iTween.MoveTo(gameObject, iTween.Hash(
                        "x", 6.68f,
                        "speed", 4,
                        "easetype", iTween.EaseType.linear,
                        "islocal" ,true));

        // Restores all five indices, since Thorn_appear only removes them.
        Thorn_range.Clear();
        for(int i = 0; i < 5; i++) {
            Thorn_range.Add(i);
        }

        // Lets Update bring the thorns back on a frame with a positive PlayerCtrl.P_direction.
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
