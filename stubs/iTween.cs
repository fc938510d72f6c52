// Stand-in for the iTween tweening library: ValueTo tweens a number on the target with the
// easeOutExpo curve and sends each frame's value to its onupdate method until the time is up;
// Stop ends it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutExpo
    }

    float m_Time;
    float m_From;
    float m_To;
    string m_OnUpdate;
    float m_Elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_Time = Convert.ToSingle(args["time"]);
        tween.m_From = Convert.ToSingle(args["from"]);
        tween.m_To = Convert.ToSingle(args["to"]);
        tween.m_OnUpdate = (string)args["onupdate"];
    }

    public static void Stop(GameObject target, string type)
    {
        // ValueTo makes the only kind of tween, "value".
        foreach (Component c in target.m_Components)
        {
            iTween tween = c as iTween;
            if (tween != null && type == "value")
            {
                tween.enabled = false;
                Destroy(tween);
            }
        }
    }

    void Update()
    {
        m_Elapsed += Time.deltaTime;
        float t = m_Time > 0 ? Math.Min(1f, m_Elapsed / m_Time) : 1f;
        t = t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
        gameObject.SendMessage(m_OnUpdate, m_From + (m_To - m_From) * t);
        if (m_Elapsed >= m_Time)
        {
            Destroy(this);
        }
    }
}
