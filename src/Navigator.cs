/*
 * Turns this object step by step to face the position the target had when SetTarget was called;
 * later movement of the target is not followed.
 */
using UnityEngine;

public class Navigator : MonoBehaviour {
    public GameObject target;
    private Transform myTransform;
    private Vector3 targetPosition;

    private void Start() {
        myTransform = transform;
    }

    public void SetTarget(GameObject _target) {
        target = _target;
        targetPosition = _target.transform.position;
    }

    private void FixedUpdate() {
        if(target) {
            Vector3 targetDir = targetPosition - myTransform.position;
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so a 0.02 s step allows 0.14
            // radians of turn per step.
            float step = 7.0f * Time.deltaTime;
            Vector3 newDir = Vector3.RotateTowards(myTransform.forward, targetDir, step, 0.0f);
            myTransform.rotation = Quaternion.LookRotation(newDir);
        }
    }
}
