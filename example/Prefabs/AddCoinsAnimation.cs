using UnityEngine;

static class AddCoinsAnimationPrefab
{
    // the flying coins sit on their own Canvas, which AddCoins points at the main camera
    [Prefab("Dialogs/AddCoinsAnimation")]
    static GameObject AddCoinsAnimation()
    {
        var anim = Host.Spawn<AddCoinsAnimation>("AddCoinsAnimation");
        anim.gameObject.AddComponent<Canvas>();
        return anim.gameObject;
    }

    // the older grant WelcomeBackStageDialog.PlayAnim loads under another name
    [Prefab("Dialogs/AddCoinsAnim")]
    static GameObject AddCoinsAnim() => Host.Spawn<AddCoinAnimation>("AddCoinsAnim").gameObject;
}
