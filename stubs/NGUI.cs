// Stand-in for the NGUI widgets that the scripts use: plain components holding the value that
// a widget would draw. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public int lineWidth;
}

public class UISlider : MonoBehaviour
{
    public float sliderValue;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UICheckbox : MonoBehaviour
{
    public bool isChecked;
}

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}
