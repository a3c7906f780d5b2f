// Stands in for UnityEngine's canvas and renderer components (Canvas, CanvasGroup, Renderer,
// SpriteRenderer, TrailRenderer, ParticleSystem, ParticleSystemRenderer): data holders, nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public enum SpriteDrawMode { Simple, Sliced }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public SpriteDrawMode drawMode;
        public Vector2 size;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5;
    }

    public class ParticleSystemRenderer : Renderer { }

    public enum ParticleSystemSimulationSpace { Local }

    // Nothing is simulated, so a system holds no live particles.
    public class ParticleSystem : Component
    {
        public struct Particle { public Vector3 position; }

        public float startLifetime = 5;
        public ParticleSystemSimulationSpace simulationSpace;
        public void Play() { }
        public void Stop() { }
        public void Simulate(float t, bool withChildren, bool restart) { }
        public int GetParticles(Particle[] particles) => 0;
    }
}
