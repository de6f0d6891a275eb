/*
 * Plays this object's animation at random intervals of 5 to 10 seconds, and restarts the countdown
 * whenever the Relive event fires.
 */
using UnityEngine;

public class Leaf : MonoBehaviour
{
    float cd;
    void OnEnable()
    {
        GameEventManager.Relive += Relive;
        cd = Random.Range(5f, 10f);
    }

    void OnDisable()
    {
        GameEventManager.Relive -= Relive;
    }

    void Relive()
    {
        cd = Random.Range(5f, 10f);
    }
	// Update is called once per frame
	void Update ()
    {
        if (cd> 0)
        {
            cd -= Time.deltaTime;
        }
        else
        {
            cd = Random.Range(5f, 10f);
            // Uses the legacy Animation component.
            this.animation.Play();
        }
	}
}
