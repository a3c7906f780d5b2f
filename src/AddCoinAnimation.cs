using UnityEngine;

// The coin grant that WelcomeBackStageDialog's PlayAnim loads from "Dialogs/AddCoinsAnim": it flies its coins
// through AddCoinsAnimation and, once they are added, dispatches "add_coins_anim_end" and goes away.
public class AddCoinAnimation : MonoBehaviour
{
    public int AddCoins;
    public bool isPositionCenter;

    void Start()
    {
        Reg.EventDispatcher.AddEventListener<AppEvent>("close_add_coins_complete", OnCoinsAdded);
        AddCoinsAnimation.AddCoins(AddCoins, isPositionCenter ? Vector3.zero : transform.position);
    }

    void OnCoinsAdded(AppEvent evt)
    {
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("close_add_coins_complete", OnCoinsAdded);
        Reg.EventDispatcher.DispatchEvent("add_coins_anim_end");
        Destroy(gameObject);
    }
}
