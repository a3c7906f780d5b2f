/*
 * Bounces a Rigidbody2D between originY + min and originY + max at constant speed, where originY
 * is its height at Start. Direction flips only at a limit.
 */
using UnityEngine;

public class VerticalRelativeTranslate : MonoBehaviour
{
    public float speed = 5f;
    public float max = 0f;
    public float min = 0f;
    int direction = 1;
    private float originY;
    // Use this for initialization
    void Start()
    {
        originY = transform.position.y;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // With origin 1, min -2 and max 2, the turns happen at y = -1 and y = 3.
        if (transform.position.y <= originY + min)
        {
            direction = 1;
        }
        else if (transform.position.y >= originY + max)
        {
            direction = -1;
        }
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, speed * direction);
    }
}
