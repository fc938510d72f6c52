/*
 * Passes the swipes that FingerGestures.OnSwipe reports to one of four delegate fields, one for
 * each direction. The handler is subscribed only while the component is enabled. Scene gives this
 * component to GameManager as MobileInput, and the host's swipe command feeds FingerGestures.
 */
using UnityEngine;

/// <summary>
/// 手势事件：把 FingerGestures 识别的滑动转给角色
/// </summary>
public class FingerEvent : MonoBehaviour
{
    public delegate void FingerEventHandler();

    public FingerEventHandler FingerUp;
    public FingerEventHandler FingerDown;
    public FingerEventHandler FingerLeft;
    public FingerEventHandler FingerRight;

    void OnEnable()
    {
        FingerGestures.OnSwipe += OnSwipe;
    }

    void OnDisable()
    {
        FingerGestures.OnSwipe -= OnSwipe;
    }

    void OnSwipe(FingerGestures.SwipeDirection direction)
    {
        FingerEventHandler handler = null;
        switch (direction)
        {
            case FingerGestures.SwipeDirection.Up:
                handler = FingerUp;
                break;
            case FingerGestures.SwipeDirection.Down:
                handler = FingerDown;
                break;
            case FingerGestures.SwipeDirection.Left:
                handler = FingerLeft;
                break;
            case FingerGestures.SwipeDirection.Right:
                handler = FingerRight;
                break;
        }
        // A direction whose delegate is unset is ignored.
        if (handler != null)
            handler();
    }
}
