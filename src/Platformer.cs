/*
 * Broadcasts "ball_touch_platformer" with true when an object tagged Player enters this object's
 * trigger or collision, and with false when it leaves. Trigger and collision callbacks are both
 * handled, so the same event fires whichever collider setup is used.
 */
using UnityEngine;

public class Platformer : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Notify(true);
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Notify(true);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Notify(false);
        }
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Notify(false);
        }
    }

    private void Notify(bool isOnPlatformer)
    {
        Reg.EventDispatcher.DispatchEventWith("ball_touch_platformer", isOnPlatformer);
    }
}
