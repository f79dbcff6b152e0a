/*
 * Moves an image back to its anchor point, or to a given world-space position.
 */
using UnityEngine;

public class ParticlesDisplayer : MonoBehaviour {
    public RectTransform imageTransform;

    public void ResetPosition() {
        imageTransform.anchoredPosition = Vector2.zero;
    }

    public void MoveToPosition(Vector3 pos) {
        imageTransform.position = pos;
    }
}
