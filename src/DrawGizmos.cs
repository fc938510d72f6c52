/*
 * Draws a gizmo sphere of radius 0.3 at each active descendant's position, skipping the object
 * itself.
 */
using UnityEngine;

public class DrawGizmos : MonoBehaviour {
    private void OnDrawGizmos() {
        
        Transform[] ts = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform t in ts) {
            if (!t.gameObject.Equals(gameObject)) {
                Gizmos.DrawSphere(t.position, 0.3f);
            }
        }
    }
}
