/*
 * Counts down on a UILabel from RestTime seconds once StartCount names a target object and a
 * method. When the count reaches zero, it sends that method name to the target, re-enables the
 * parent PlayingShow's pause collider and destroys itself.
 */
using UnityEngine;
//倒计时脚本
public class TimeCountDownAction : MonoBehaviour
{
    public int RestTime = 5;
    private float m_StartTime;
    private int m_LeftTime;
    private GameObject m_Target;
    private string m_FunctionName;
    private UILabel TimeLabel;
    void Start()
    {
        TimeLabel = GetComponent<UILabel>();
    }
    void Update()
    {
        if (m_LeftTime > 0)
        {
            // Seconds left, rounded up: with RestTime 5 and a start at 10.0, a Time.time of 11.2
            // gives ceil(3.8) = 4.
            m_LeftTime = Mathf.CeilToInt(RestTime - Time.time + m_StartTime);
            TimeLabel.text = m_LeftTime.ToString();
        }
        else
        {
            Debug.Log("Time Up!" + m_Target.name);
            m_Target.SendMessage(m_FunctionName, SendMessageOptions.DontRequireReceiver);
            transform.parent.GetComponent<PlayingShow>().Button_PauseCollider.enabled = true;
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    /// <param name="target">操作目标</param>
    /// <param name="functionName">方法名</param>
    public void StartCount(string target, string functionName)
    {
        m_Target = GameObject.Find(target);
        m_FunctionName = functionName;
        m_StartTime = Time.time;
        m_LeftTime = RestTime;
    }
}
