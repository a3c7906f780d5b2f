/*
 * Moves a Rigidbody2D back and forth between its start height and a point `distance` away, at
 * constant speed. Before each trip it holds still for timeInterval seconds of real time. upDirect
 * chooses whether the trip goes up or down first. Velocity is overwritten on every physics step.
 */
using UnityEngine;

public class VerticalRelativeIntervalTranslate : MonoBehaviour
{
    public float speed = 5f;
    public float distance = 0f;
    public float timeInterval = 0f;
    int direction = 1;
    public bool upDirect = false;
    private float originY;
    private float lastTime = 0;
    // Use this for initialization
    void Start()
    {
        originY = transform.position.y;
        // Starting the timer here adds a pause before the first trip too.
        lastTime = Time.realtimeSinceStartup;
        direction = upDirect ? 1 : -1;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        float currentTime = Time.realtimeSinceStartup - lastTime;
        // During a pause, velocity is forced to zero on every step.
        if (currentTime < timeInterval)
        {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            return;
        }
        if (upDirect)
        {
            // With originY 0, distance 3 and speed 5, the body rises at 5 until y >= 3, then
            // falls. At y <= 0 the timer restarts, which starts the next pause.
            if (transform.position.y >= originY + distance)
            {
                direction = -1;
            }
            else if (transform.position.y <= originY)
            {
                lastTime = Time.realtimeSinceStartup;
                direction = 1;
            }
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, speed * direction);
        }
        else
        {
            // Mirror of the upward case: the far turn is at originY - distance, and the timer
            // restarts when y climbs back to originY or above.
            if (transform.position.y <= originY - distance)
            {
                direction = 1;
            }
            else if (transform.position.y >= originY)
            {
                lastTime = Time.realtimeSinceStartup;
                direction = -1;
            }
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, speed * direction);
        }
    }
}
