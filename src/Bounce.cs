using UnityEngine;

// marks a bouncing obstacle of a level: it keeps its own colours (GameSceneSkin skips it)
public class Bounce : MonoBehaviour
{
}
