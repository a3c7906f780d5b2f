// Stands in for UnityEngine.Random (Range: int max exclusive, float max inclusive).
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        public static int RandomRange(int min, int max) => Range(min, max);
        public static float RandomRange(float min, float max) => Range(min, max);
    }
}
