/*
 * Puts a stickman into a frightened state when the "show_star_win" event fires: it swaps the
 * sprite, sets the animator's isFrighten flag, and turns listed objects on or off. The listener
 * added in Start is removed in OnDestroy.
 */
using UnityEngine;

public class StickmanFrighten : MonoBehaviour {

    [SerializeField] SpriteRenderer spriteRenderer;

    /// <summary>
    /// Objects switched on at the win; a null array or null entries are skipped.
    /// </summary>
    [SerializeField] GameObject[] activeOnFinish;
    [SerializeField] GameObject[] disableOnFinish;

    [SerializeField] Sprite frightenSprite;

    /// <summary>
    /// When set, Start sets the animator's turnsRight flag; without an Animator it has no effect.
    /// </summary>
    [SerializeField] bool turnsRight = false;

    private void Start() {
        Reg.EventDispatcher.AddEventListener<AppEvent>("show_star_win", OnGameWin);

        if (turnsRight) {
            Animator animator = GetComponent<Animator>();
            if (animator != null) {
                animator.SetBool("turnsRight", true);
            }
        }
    }

    private void OnDestroy() {
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("show_star_win", OnGameWin);
    }

    private void OnGameWin(AppEvent eve) {
        // Both references are optional; if either is missing, the current sprite stays.
        if (frightenSprite != null && spriteRenderer != null) {
            spriteRenderer.sprite = frightenSprite;
        }

        Animator animator = GetComponent<Animator>();
        if (animator != null) {
            animator.SetBool("isFrighten", true);
        }

        if (activeOnFinish != null) {
            foreach (GameObject activeGo in activeOnFinish) {
                if (activeGo != null) {
                    activeGo.SetActive(true);
                }
            }
        }

        if (disableOnFinish != null) {
            foreach (GameObject disableGo in disableOnFinish) {
                if (disableGo != null) {
                    disableGo.SetActive(false);
                }
            }
        }
    }
}
