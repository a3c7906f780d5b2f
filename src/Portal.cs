/*
 * Spins a trigger area. On the first Player contact while the jump flag is unset, it shrinks that
 * object, dispatches portal-entry and game-over events and zeroes its trail. From then on it pulls
 * the object's rigidbody toward the portal centre on each physics step.
 */
using System;
using UnityEngine;
using Dispatch;
using DG.Tweening;

[RequireComponent(typeof(CircleCollider2D))]
public class Portal : MonoBehaviour
{
    private bool jump = false;
    /// <summary>
    /// Spring stiffness: the pull grows by 20 for each unit of offset from the portal centre.
    /// </summary>
    private const float AttractionFactor = 20;
    /// <summary>
    /// Damping against the caught body's velocity, so it settles at the centre instead of
    /// oscillating around it.
    /// </summary>
    private const float VelocityFactor = 10;
    private Rigidbody2D catchedRigidbody;
    private float animTime = 0.67f;

    public void SetJume(bool value)
    {
        jump = value;
    }

    void FixedUpdate()
    {
        // The rotation step uses unscaled time, so changes to Time.timeScale do not alter the spin
        // rate.
        transform.Rotate(transform.forward * (Time.unscaledDeltaTime * 270));
        if (catchedRigidbody != null)
        {
            Vector2 velocity = catchedRigidbody.velocity;
            Vector2 direction = transform.position - catchedRigidbody.gameObject.transform.position;
            // Damped spring: with a 1-unit offset and no velocity the force is 20; moving at 2
            // units/s toward the centre cancels it to 0.
            Vector2 force = direction * AttractionFactor - velocity * VelocityFactor;
            catchedRigidbody.AddForce(force);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // The jump flag latches, so later contacts are ignored until SetJume clears it.
        if(jump == false && other.CompareTag("Player"))
        {
            jump = true;
            Reg.EventDispatcher.DispatchEvent<AppEvent>(new AppEvent("entery_portal"));
            Sequence se = DOTween.Sequence();
            se.Append(other.transform.DOScale(0, animTime).SetEase(Ease.InExpo));
            catchedRigidbody = other.attachedRigidbody;
            Reg.EventDispatcher.DispatchEventWith<bool>("game_over", true);
            // Only the first child named BallEffect_ is examined; setting its trail time to 0
            // stops the trail from lingering while the ball shrinks.
            foreach (Transform t in other.transform)
            {
                if (t != null && t.name.StartsWith("BallEffect_"))
                {
                    Transform child = t.Find("Trail");
                    if (child != null)
                    {
                        TrailRenderer ts = child.gameObject.GetComponent<TrailRenderer>();
                        if (ts != null)
                        {
                            ts.time = 0;
                        }
                    }
                    break;
                }
            }
        }
    }

    void ResetOther()
    {
        jump = false;
    }
}
