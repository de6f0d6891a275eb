/*
 * Moves one spawned thistle out, holds it, then pulls it back and recycles it. OnEnable hooks the
 * global ClearAll event and counts the thistle in ThistleCtrl.Thistle_num. The static
 * Thistle_Style then picks a vertical tween to a random target, which calls SetTime on arrival;
 * style 0 just recycles after 0.2 s. Update counts Thistle_time down, and at zero it uncounts the
 * thistle, tweens it back to its spawn height and recycles it.
 */
using UnityEngine;

public class Thistle_All : MonoBehaviour {
    private float scale;
    private float target;

    private float high;
    private float Thistle_time;

    void Awake() {
        // Prepares iTween on this object once, ahead of the tweens started on each enable.
        iTween.Init(this.gameObject);
    }

    private void Date_Initial() {
        ThistleCtrl.Thistle_num++;

        // Styles outside 0 to 6 start no tween, so the 10 s default below is what ends the
        // thistle.
        switch(ThistleCtrl.Thistle_Style) {
            case 0:
                Invoke("disappear", 0.2f);
                break;
            case 1:
                Thistle_1();
                break;
            case 2:
                Thistle_2();
                break;
            case 3:
                Thistle_3();
                break;
            case 4:
                Thistle_4();
                break;
            case 5:
                Thistle_5();
                break;
            case 6:
                Thistle_6();
                break;
        }
        high = transform.position.y;
        // This countdown also runs during the outward move. SetTime replaces it with 3 to 6 s on
        // arrival, so a move longer than 10 s is turned back early.
        Thistle_time = 10;
    }

    private void Date_Up() {
        if(Thistle_time > 0) {
            Thistle_time -= Time.deltaTime;
        }
        if(Thistle_time <= 0) {
            // Raised to 100 so the countdown cannot fire again while the return move runs.
            Thistle_time = 100;
            ThistleCtrl.Thistle_num--;
            iTween.MoveTo(gameObject, iTween.Hash("y", high, "speed", 1, "easetype", iTween.EaseType.linear,
                            "oncompletetarget", gameObject, "oncomplete", "disappear"));
        }
    }

    void disappear() {
        this.Recycle();
    }

    void OnEnable() {
        GameEventManager.ClearAll += ClearAll;
        Date_Initial();
    }

    void OnDisable() {
        GameEventManager.ClearAll -= ClearAll;
        // Stops any running tween so a recycled thistle does not keep moving or call disappear
        // later.
        iTween.Stop(gameObject);
    }

    private void ClearAll() {
        if(gameObject.activeSelf) {
            this.Recycle();
        }
    }

    void Update() {
        Date_Up();
    }

    /// <summary>
    /// Levels 1 to 3 pick the size and target. Any other level reuses the values from this object's
    /// last spawn, because the fields persist.
    /// </summary>
    private void Thistle_1() {
        if(ThistleCtrl.Thistle_LV == 1) {
            scale = Random.Range(1.0f, 1.2f);
            target = Random.Range(-1.5f, -0.5f);
        }
        if(ThistleCtrl.Thistle_LV == 2) {
            scale = Random.Range(1.2f, 1.6f);
            target = Random.Range(-0.8f, 1);
        }
        if(ThistleCtrl.Thistle_LV == 3) {
            scale = Random.Range(1.5f, 2.0f);
            target = Random.Range(-0.5f, 2.5f);
        }
        // A thistle spawned above y = 0 is flipped vertically and its target is mirrored, so -1.0
        // becomes 1.0.
        if(transform.position.y > 0) {
            target *= -1;
            // The int Random.Range(0, 2) gives 0 or 1, so x is +scale or -scale (for example 1.1
            // or -1.1): a random horizontal mirror.
            transform.localScale = new Vector3(scale - 2 * scale * Random.Range(0, 2), -scale, 1);
        }
        else {
            transform.localScale = new Vector3(scale - 2 * scale * Random.Range(0, 2), scale, 1);
        }

        // A positive product means an even number of flipped axes; the other case uses the negated
        // tilt range.
        if(transform.localScale.x * transform.localScale.y>0) {
            transform.localEulerAngles = new Vector3(0, 0, Random.Range(-30f, 15f));
        }
        else {
            transform.localEulerAngles = new Vector3(0, 0, Random.Range(-15f, 30f));
        }

        // At speed 1 the move lasts as many seconds as units travelled.
        iTween.MoveTo(gameObject, iTween.Hash("y", target, "speed", 1, "easetype", iTween.EaseType.linear,
                        "oncompletetarget", gameObject, "oncomplete", "SetTime"));
    }


    /// <summary>
    /// Works like Thistle_1 but tilts 0 to 50 degrees, negated when mirrored.
    /// </summary>
    private void Thistle_2() {
        if(ThistleCtrl.Thistle_LV == 1) {
            scale = Random.Range(1.0f, 1.2f);
            target = Random.Range(-1.5f, -0.5f);
        }
        if(ThistleCtrl.Thistle_LV == 2) {
            scale = Random.Range(1.2f, 1.6f);
            target = Random.Range(-0.8f, 1);
        }
        if(ThistleCtrl.Thistle_LV == 3) {
            scale = Random.Range(1.5f, 2.0f);
            target = Random.Range(-0.5f, 2.5f);
        }
        if(transform.position.y > 0) {
            target *= -1;
            transform.localScale = new Vector3(scale - 2 * scale * Random.Range(0, 2), -scale, 1);
        }
        else {
            transform.localScale = new Vector3(scale - 2 * scale * Random.Range(0, 2), scale, 1);
        }

        if(transform.localScale.x * transform.localScale.y > 0) {
            transform.localEulerAngles = new Vector3(0, 0, Random.Range(0f, 50f));
        }
        else {
            transform.localEulerAngles = new Vector3(0, 0, Random.Range(-50f, 0f));
        }

        iTween.MoveTo(gameObject, iTween.Hash("y", target, "speed", 1, "easetype", iTween.EaseType.linear,
                        "oncompletetarget", gameObject, "oncomplete", "SetTime"));
    }


    /// <summary>
    /// Only moves the thistle: scale and rotation stay as the object already has them, whatever the
    /// level or side.
    /// </summary>
    private void Thistle_3() {
        target = Random.Range(-1.0f, 1.5f);
        iTween.MoveTo(gameObject, iTween.Hash("y", target, "speed", 1, "easetype", iTween.EaseType.linear,
                        "oncompletetarget", gameObject, "oncomplete", "SetTime"));
    }


    /// <summary>
    /// Uses smaller sizes than Thistle_1 and the same -20 to 20 tilt range in both cases.
    /// </summary>
    private void Thistle_4() {
        if(ThistleCtrl.Thistle_LV == 1) {
            scale = Random.Range(0.8f, 1);
            target = Random.Range(-1.5f, -0.5f);
        }
        if(ThistleCtrl.Thistle_LV == 2) {
            scale = Random.Range(1.0f, 1.2f);
            target = Random.Range(-0.8f, 1);
        }
        if(ThistleCtrl.Thistle_LV == 3) {
            scale = Random.Range(1.2f, 1.5f);
            target = Random.Range(-0.5f, 2.5f);
        }
        if(transform.position.y > 0) {
            target *= -1;
            transform.localScale = new Vector3(scale - 2 * scale * Random.Range(0, 2), -scale, 1);
        }
        else {
            transform.localScale = new Vector3(scale - 2 * scale * Random.Range(0, 2), scale, 1);
        }

        if(transform.localScale.x * transform.localScale.y > 0) {
            transform.localEulerAngles = new Vector3(0, 0, Random.Range(-20f, 20f));
        }
        else {
            transform.localEulerAngles = new Vector3(0, 0, Random.Range(-20f, 20f));
        }

        iTween.MoveTo(gameObject, iTween.Hash("y", target, "speed", 1, "easetype", iTween.EaseType.linear,
                        "oncompletetarget", gameObject, "oncomplete", "SetTime"));
    }

    /// <summary>
    /// Uses a fixed size of 1 and no tilt, with targets from -4 to 0 that rise with the level.
    /// </summary>
    private void Thistle_5() {
        if(ThistleCtrl.Thistle_LV == 1) {
            target = Random.Range(-4.0f, -3f);
        }
        if(ThistleCtrl.Thistle_LV == 2) {
            target = Random.Range(-4.0f, -1.5f);
        }
        if(ThistleCtrl.Thistle_LV == 3) {
            target = Random.Range(-3.5f, 0);
        }
        scale = 1;

        if(transform.position.y > 0) {
            target *= -1;
            transform.localScale = new Vector3(scale - 2 * scale * Random.Range(0, 2), -scale, 1);
        }
        else {
            transform.localScale = new Vector3(scale - 2 * scale * Random.Range(0, 2), scale, 1);
        }

        iTween.MoveTo(gameObject, iTween.Hash("y", target, "speed", 1, "easetype", iTween.EaseType.linear,
                        "oncompletetarget", gameObject, "oncomplete", "SetTime"));
    }


    private void Thistle_6() {
        target = Random.Range(-1.0f, 1.5f);
        iTween.MoveTo(gameObject, iTween.Hash("y", target, "speed", 1, "easetype", iTween.EaseType.linear,
                        "oncompletetarget", gameObject, "oncomplete", "SetTime"));
    }

    /// <summary>
    /// iTween calls this when an outward move ends, which starts the 3 to 6 s hold.
    /// </summary>
    private void SetTime() {
        Thistle_time = Random.Range(3f,6f);
    }
}
