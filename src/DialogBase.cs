/*
 * Keeps one static list of shown dialogs, shared by all subclasses. Show adds to it, and Close
 * removes from it and destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;

// the plain base of every dialog (Dialog<T> in Dialog.cs adds a context)
public class Dialog : MonoBehaviour
{
    private static readonly List<Dialog> showingDialogs = new List<Dialog>();

    public static bool HasDialogShowing()
    {
        // Entries whose objects were destroyed without Close compare equal to null in Unity, so
        // they are dropped here first.
        showingDialogs.RemoveAll(dialog => dialog == null);
        return showingDialogs.Count > 0;
    }

    public static void ClearAllDialogs()
    {
        foreach (Dialog dialog in showingDialogs)
        {
            if (dialog != null)
            {
                Destroy(dialog.gameObject);
            }
        }
        // Cleared after the loop, because the list can't change while it is being enumerated.
        showingDialogs.Clear();
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        showingDialogs.Add(this);
        PlayShowSound();
    }

    public virtual void Close()
    {
        showingDialogs.Remove(this);
        Destroy(gameObject);
    }

    /// <summary>
    /// Subclasses override this to refuse closing; the base always allows it.
    /// </summary>
    public virtual bool Closable()
    {
        return true;
    }

    protected virtual void PlayShowSound()
    {
        SoundHelper.Button();
    }
}
