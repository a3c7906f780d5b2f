/*
 * Language picker whose panel pops from zero size to full size; picking a language code applies it
 * and closes the dialog.
 */
using UnityEngine;
using DG.Tweening;

public class LangDialog : Dialog
{
    [SerializeField]
    protected RectTransform panelTransform;

    public override void Show()
    {
        base.Show();
        panelTransform.localScale = Vector3.forward;
        panelTransform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
    }

    public void OnLangSelected(string lang)
    {
        LanguageManager.Instance.SelectLang(lang);
        Close();
    }
}
