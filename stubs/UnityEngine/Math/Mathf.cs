// Stands in for UnityEngine.Mathf.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
    }
}
