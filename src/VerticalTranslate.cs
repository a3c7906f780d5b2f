/*
 * Bounces a Rigidbody2D between world heights min and max at constant speed, starting upward, and
 * flips direction only on reaching a limit.
 */
using UnityEngine;

public class VerticalTranslate : MonoBehaviour
{
    public float speed = 5f;
    public float max = 0f;
    public float min = 0f;
    int direction = 1;

    // Update is called once per frame
    void FixedUpdate()
    {
        if (transform.position.y <= min)
        {
            direction = 1;
        }
        else if (transform.position.y >= max)
        {
            direction = -1;
        }
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, speed * direction);
    }
}
