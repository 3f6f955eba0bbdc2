/*
 * Rotates the object by rotateSpeed degrees each fixed physics step.
 */
using UnityEngine;

public class RotateAnimation : MonoBehaviour {
    public Vector3 rotateSpeed;

    private void FixedUpdate() {
        transform.Rotate(rotateSpeed);
    }
}
