using UnityEngine;

public class GizmoColor : MonoBehaviour
{

    public enum DrawColor
    {
        red,
        yellow,
        blue,
        green,
        cyan,
        magenta,
        orange,
        black,
        lightBlue,
        lightGreen,
        pink
    }
    //--------------//
    public DrawColor color;
    public float onDrawOpacity = .45f;

    public float onSelectedOpacity = 1f/2f + 1f/4;
    //--------------//

    public Color FindColor(DrawColor selectedColor)
    {
        Color _color;
        switch (selectedColor)
        {
            case DrawColor.red:
                _color = Color.red;
                return _color;

            case DrawColor.yellow:
                _color = Color.yellow;
                return _color;

            case DrawColor.blue:
                _color = Color.blue;
                return _color;

            case DrawColor.green:
                _color = Color.green;
                return _color;

            case DrawColor.cyan:
                _color = Color.cyan;
                return _color;

            case DrawColor.magenta:
                _color = Color.magenta;
                return _color;

            case DrawColor.orange:
                _color = (Color.red + Color.yellow) / 2.0f;
                return _color;

            case DrawColor.black:
                _color = Color.black;
                return _color;

            case DrawColor.lightBlue:
                _color = (Color.white + Color.blue) / 2.0f;
                return _color;

            case DrawColor.lightGreen:
                _color = (Color.green + Color.white) / 2.0f;
                return _color;

            case DrawColor.pink:
                _color = (Color.red + Color.white) / 2.0f;
                return _color;

            default:
                return Color.white;
        }
    }
}
