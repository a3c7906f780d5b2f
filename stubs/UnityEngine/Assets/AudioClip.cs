// Stands in for UnityEngine.AudioClip: a silent placeholder with a length in seconds.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }
}
