/*
 * Passes Screen.width and Screen.height through as properties, reading them fresh on each access.
 */
using UnityEngine;

namespace Utils
{
    // the screen's size in pixels
    public static class Size
    {
        public static int width
        {
            get { return Screen.width; }
        }

        public static int height
        {
            get { return Screen.height; }
        }
    }
}
