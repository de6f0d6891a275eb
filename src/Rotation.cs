/*
 * Orbits center about the world z axis at speed degrees per second. The self-space
 * counter-rotation keeps its facing unchanged as long as its own z axis matches the world z axis.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
	public Transform center;
    public float speed;
    void Update() {
        transform.RotateAround(center.position, Vector3.forward, speed * Time.deltaTime);
        transform.Rotate(new Vector3(0, 0, -speed * Time.deltaTime));
    }
}
