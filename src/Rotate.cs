/*
 * Spins the object about its local up axis at rotateSpeed degrees per second; a speed of zero or
 * less switches the component off instead.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
    private Transform myTransform;
    public float rotateSpeed = 50f;

    private void Start() {
        myTransform = transform;
    }

    private void Update() {
        if(rotateSpeed > 0) {
            myTransform.Rotate(Vector3.up, rotateSpeed * Time.deltaTime);
        } else {
            enabled = false;
        }
    }
}
