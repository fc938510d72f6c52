// Stand-in for the FingerGestures input library: the swipe directions and a swipe event. The
// host raises a recognised swipe with Swipe.
public class FingerGestures
{
    public enum SwipeDirection
    {
        None,
        Right,
        Left,
        Up,
        Down
    }

    public delegate void SwipeEventHandler(SwipeDirection direction);

    public static event SwipeEventHandler OnSwipe;

    public static void Swipe(SwipeDirection direction)
    {
        if (OnSwipe != null)
            OnSwipe(direction);
    }

    internal static void Reset()
    {
        OnSwipe = null;
    }
}
