using UnityEngine;

/// <summary>
/// 摄像机跟随玩家  跳跃时保持起跳时的高度
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    // The target we are following
    public Transform target;

    // The distance in the x-z plane to the target
    public float distance = 4.0f;
    // How far above the target the camera stays
    public float height = 2.5f;
    //是否在跳跃
    public bool isJump;
    //起跳时玩家的高度
    public float jumpBeforeY;
    //额外向右旋转的角度
    public float rotateRight;
    private float heightDamping = 20.0f;
    private float rotationDamping = 10.0f;
    private Transform m_MyTransform;
    void Start()
    {
        m_MyTransform = transform;
    }

    void LateUpdate()
    {
        // A hidden target (the game is paused) is not followed
        if (!target || !target.gameObject.active)
            return;
        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y + rotateRight;
        // While jumping the camera keeps the height the jump began at
        float wantedHeight = (isJump ? jumpBeforeY : target.position.y) + height;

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
