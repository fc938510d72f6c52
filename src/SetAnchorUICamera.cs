/*
 * Gives every listed UIAnchor the Camera found three parents up and sets its local z to 0, keeping
 * x and y.
 */
using UnityEngine;

public class SetAnchorUICamera : MonoBehaviour
{
    public UIAnchor[] Anchors;
    // Use this for initialization
    void Start()
    {
        Camera cam = transform.parent.parent.parent.GetComponent<Camera>();
        foreach (UIAnchor anchor in Anchors)
        {
            Vector3 pos = anchor.transform.localPosition;
            anchor.transform.localPosition = new Vector3(pos.x, pos.y, 0);
            anchor.uiCamera = cam;
        }
    }
}
