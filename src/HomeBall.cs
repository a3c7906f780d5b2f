/*
 * On a 2D collision, pushes the body along x when it hits Ground, and reports the finished launch
 * animation to HomeController when it hits Finish.
 */
using DG.Tweening;
using UnityEngine;

public class HomeBall : MonoBehaviour {

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Ground"))
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(20000, 0));
        }
        else if (other.gameObject.CompareTag("Finish"))
        {
            HomeController.Instance.OnLaunchAnimationFinished();
        }
    }
}
