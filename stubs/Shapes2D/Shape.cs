// Stands in for the Shapes2D asset's Shape component (a vector shape renderer): only its fill colour setting.
using UnityEngine;

namespace Shapes2D
{
    public class Shape : MonoBehaviour
    {
        public ShapeSettings settings;
    }

    public struct ShapeSettings
    {
        public Color fillColor;
    }
}
