/*
 * Moves a Rigidbody2D back and forth along x between bounds that are measured from its starting x.
 * Each physics step sets the velocity, and isStop holds the body still. For example, with a start
 * of 2, a min of -1 and a max of 3, it travels between 1 and 5.
 */
using UnityEngine;

[RequireComponent( typeof(Rigidbody2D) )]
public class HorizontalRelativeTranslate : MonoBehaviour
{
    public float max;
    public float min;
    public float speed = 5;
    private float originX;
    public int direction = 1;
    public bool isStop;
    
    // Start is called before the first frame update
    void Start()
    {
        originX = transform.position.x;
    }

    void FixedUpdate()
    {
       if(isStop) {
            MakeStop();
        } else {
            // The direction flips only after a bound is reached, so the body can pass a bound by
            // up to one step of movement.
            if (transform.position.x <= originX + min)
            {
                direction = 1;
            }
            else if (transform.position.x >= originX + max)
            {
                direction = -1;
            }

            // Sets the whole velocity each step, so any vertical velocity is cleared.
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(speed * direction, 0);
        } 
    }
    
    private void MakeStop() {
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
    }
    
    public void StartTranslate() {
      isStop = false;
    }

    public void StopTranslate() {
      isStop = true;
    }
}
