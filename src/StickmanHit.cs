/*
 * Drives a stickman's animator from two game events: "show_star_win" fires the hit trigger and
 * hides listed objects, and "show_ending" fires the end trigger. Both listeners are added in Start
 * and removed in OnDestroy.
 */
using UnityEngine;

public class StickmanHit : MonoBehaviour {

    /// <summary>
    /// Hidden at the win; the array and its entries may be null.
    /// </summary>
    public GameObject[] disableOnHitObjects;

    private void Start() {
        Reg.EventDispatcher.AddEventListener<AppEvent>("show_star_win", OnGameWin);
        Reg.EventDispatcher.AddEventListener<AppEvent>("show_ending", OnPlayEnding);
    }

    private void OnDestroy() {
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("show_star_win", OnGameWin);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("show_ending", OnPlayEnding);
    }

    private void OnGameWin(AppEvent eve) {
        // The Animator is looked up on each event, so if it is absent only the trigger is skipped.
        Animator animator = GetComponent<Animator>();
        if (animator != null) {
            animator.SetTrigger("hit");
        }

        if (disableOnHitObjects != null) {
            foreach (GameObject gameObj in disableOnHitObjects) {
                if (gameObj != null) {
                    gameObj.SetActive(false);
                }
            }
        }
    }

    private void OnPlayEnding(AppEvent eve) {
        Animator animator = GetComponent<Animator>();
        if (animator != null) {
            animator.SetTrigger("end");
        }
    }
}
