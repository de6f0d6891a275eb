/*
 * Plays the button's animation while DateCtrl.AchieveNum reports any claimable achievement.
 * Otherwise it stops the animation and resets the z rotation to 0.
 */
using UnityEngine;

public class AchievementBt : MonoBehaviour
{
    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    void Update()
    {
        if (DateCtrl.AchieveNum > 0)
        {
            animation.Play();
        }
        else
        {
            animation.Stop();
            if (transform.localEulerAngles.z != 0)
            {
                transform.SetLocalEulerAnglesZ(0);
            }
        }
    }
}
