/*
 * Exposes the circle collider that RequireComponent keeps on this object.
 */
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
public class ChallengeBall : MonoBehaviour
{
    public CircleCollider2D MyCollider
    {
        get { return GetComponent<CircleCollider2D>(); }
    }
}
