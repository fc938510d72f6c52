using UnityEngine;

/// <summary>
/// 仅仅跟随移动和龙卷风  不动作
/// </summary>
public class MonsterFollow : MonoBehaviour
{
    // The target we are following
    public Transform target;

    // The distance in the x-z plane to the target
    public float distance = 3.0f;
    private float height;
    private float heightDamping = 20.0f;
    private float rotationDamping = 30.0f;
    private Transform m_MyTransform;
    void Start()
    {
        m_MyTransform = transform;
    }

    void LateUpdate()
    {
        if (!target)
            return;
        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = m_MyTransform.eulerAngles.y;
        float currentHeight = m_MyTransform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);


        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        m_MyTransform.position = target.position;
        m_MyTransform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        m_MyTransform.position = new Vector3(m_MyTransform.position.x, currentHeight, m_MyTransform.position.z);

        // Always look at the target
        m_MyTransform.LookAt(target);
    }
}
