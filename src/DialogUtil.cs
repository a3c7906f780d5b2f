/*
 * Loads dialog prefabs by name from Resources under "Dialogs/" and instantiates a fresh copy on
 * each call. It can then show the copy, with or without a typed context.
 */
using UnityEngine;
using System.Text.RegularExpressions; // Needed for Regex

public static class DialogUtil
{
    public static Dialog ShowDialog(string dialogName)
    {
        Dialog dialog = CreateDialog(dialogName);
        if (null != dialog)
        {
            dialog.Show();
        }
        return dialog;
    }

    public static Dialog ShowDialogWithContext<T>(string dialogName, T context) where T : DialogContext
    {
        // The as-cast yields null when the prefab's dialog is not a Dialog<T>, and the method then
        // returns null without showing anything.
        Dialog<T> dialog = CreateDialog(dialogName) as Dialog<T>;
        if (null != dialog)
        {
            dialog.ShowWithContext(context);
        }
        return dialog;
    }

    public static Dialog CreateDialog(string dialogName)
    {
        // Null or empty names return null before any resource lookup.
        if (string.IsNullOrEmpty(dialogName))
            return null;
        Dialog templateDialog = Resources.Load<Dialog>("Dialogs/" + dialogName);

        if (templateDialog != null)
        {
            Dialog dialog = GameObject.Instantiate<Dialog>(templateDialog);
            return dialog;
        }

        return null;
    }
}
