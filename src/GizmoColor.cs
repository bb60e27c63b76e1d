/*
 * Base component for the gizmo drawers: it stores an inspector-chosen color name and two
 * opacities, and maps the name to a Color, blending two colors for some shades.
 */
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
    /// <summary>
    /// Alpha that subclasses apply in OnDrawGizmos.
    /// </summary>
    public float onDrawOpacity = .45f;

    /// <summary>
    /// Evaluates to 0.75.
    /// </summary>
    public float onSelectedOpacity = 1f/2f + 1f/4;
    //--------------//

    public Color FindColor(DrawColor selectedColor)
    {
        switch (selectedColor)
        {
            case DrawColor.red:
                return Color.red;

            case DrawColor.yellow:
                return Color.yellow;

            case DrawColor.blue:
                return Color.blue;

            case DrawColor.green:
                return Color.green;

            case DrawColor.cyan:
                return Color.cyan;

            case DrawColor.magenta:
                return Color.magenta;

            case DrawColor.orange:
                // A component-wise average: red (1,0,0,1) and yellow (1,0.92,0.016,1) give about
                // (1,0.46,0.008,1), and alpha stays 1.
                return (Color.red + Color.yellow) / 2.0f;

            case DrawColor.black:
                return Color.black;

            case DrawColor.lightBlue:
                // Averaging with white lightens the color, so blue becomes (0.5,0.5,1,1).
                return (Color.white + Color.blue) / 2.0f;

            case DrawColor.lightGreen:
                return (Color.green + Color.white) / 2.0f;

            case DrawColor.pink:
                return (Color.red + Color.white) / 2.0f;

            // Reached only for values outside the enum, such as an integer cast to DrawColor.
            default:
                return Color.white;
        }
    }
}
