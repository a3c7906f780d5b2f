/*
 * Loading overlay with two uses. ShowDialog opens an instance that closes itself after a delay and
 * then calls back. StartLoading and EndLoading share one instance held in a static field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingDialog : Dialog
{
    static private LoadingDialog loadingPanel;

    static public void ShowDialog(float dismissTime, System.Action dismissCallback)
    {
        LoadingDialog loadingSceneDialog = (LoadingDialog)DialogUtil.ShowDialog("LoadingPanel");
        loadingSceneDialog.StartAutoDismiss(dismissTime, dismissCallback);
    }

    static public void StartLoading()
    {
        // Repeated StartLoading calls reuse the open panel until EndLoading clears it.
        if (loadingPanel != null)
        {
            return;
        }
        
        loadingPanel = (LoadingDialog)DialogUtil.ShowDialog("LoadingPanel");
    }

    static public void EndLoading()
    {
        if (loadingPanel != null)
        {
            loadingPanel.Close();
            loadingPanel = null;
        }
    }

    /// <summary>
    /// Reports that this dialog cannot be closed.
    /// </summary>
    public override bool Closable()
    {
        return false;
    }

    private void StartAutoDismiss(float dismissTime, System.Action dismissCallback)
    {
        StartCoroutine(AutoDismiss(dismissTime, dismissCallback));
    }

    private IEnumerator AutoDismiss(float dismissTime, System.Action dismissCallback)
    {
        // WaitForSeconds counts scaled time, so a time scale of 0 holds the dismissal back.
        yield return new WaitForSeconds(dismissTime);

        Close();

        if (dismissCallback != null)
        {
            dismissCallback();
        }
    }
}
