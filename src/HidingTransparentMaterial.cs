/*
 * Lets the MovingTexture on the same object run only while the object's renderer is visible to
 * some camera, so off-screen textures stop scrolling.
 */
using UnityEngine;

public class HidingTransparentMaterial : MonoBehaviour {
    private MovingTexture movingTex;

    private void Start() {
        try {
            movingTex = GetComponent<MovingTexture>();
        } catch {

        }
    }

    private void OnBecameVisible() {
        if(movingTex) {
            movingTex.enabled = true;
        }
    }

    private void OnBecameInvisible() {
        if(movingTex) {
            movingTex.enabled = false;
        }
    }
}
