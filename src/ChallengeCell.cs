/*
 * Fills one challenge list cell with its name, icon, progress text and finished mark.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ChallengeCell : MonoBehaviour
{
    [SerializeField]
    Text nameText;
    [SerializeField]
    Text progressText;
    [SerializeField]
    Image icon;
    [SerializeField]
    GameObject finishedMark;

    public void SetName(string displayName, string nameKey)
    {
        nameText.text = displayName;
        Sprite sprite = ChallengeInfos.GetChallengeSprite(nameKey);
        // A challenge with no icon image keeps the prefab's sprite.
        if (sprite != null)
        {
            icon.sprite = sprite;
        }
    }

    public void SetProgress(string progress, bool finished)
    {
        progressText.text = progress;
        finishedMark.SetActive(finished);
    }
}
