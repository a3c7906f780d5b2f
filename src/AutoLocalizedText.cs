/*
 * Re-applies the sibling LocalizedText on every Reg.OnLanguageChanged event, subscribing in Start
 * and unsubscribing in OnDestroy.
 */
using UnityEngine;

[RequireComponent(typeof(LocalizedText))]
public class AutoLocalizedText : MonoBehaviour {

    // Use this for initialization
    void Start () {
        Reg.OnLanguageChanged.AddListener(OnLanguageChanged);
    }

    private void OnDestroy()
    {
        Reg.OnLanguageChanged.RemoveListener(OnLanguageChanged);
    }
    private void OnLanguageChanged()
    {
        GetComponent<LocalizedText>().SetLocalizedText();
    }
}
