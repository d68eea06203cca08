/*
 * Scrolls the main texture of the object's material downward in v, by scrollSpeed units per
 * second: at 4 s with a speed of 0.5, the offset is (0, -2).
 */
using UnityEngine;

public class MovingTexture : MonoBehaviour {
    public float scrollSpeed = 0.5f;
    private Renderer rend;

    private void Start() {
        rend = GetComponent<Renderer>();
    }

    private void Update() {
        if(rend.enabled) {
            float offset = Time.time * scrollSpeed;
            rend.material.SetTextureOffset("_MainTex", new Vector2(0, -offset));
        }
    }
}
