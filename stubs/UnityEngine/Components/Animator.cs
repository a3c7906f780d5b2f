// Stands in for UnityEngine.Animator: nothing is animated, so parameters set on it have no effect.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
        public void SetTrigger(string name) { }
    }
}
