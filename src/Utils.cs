/*
 * Tracks the open modal dialogs: ShowDialog shows a dialog and lists it once, however often it is
 * called; CloseDialog unlists and hides it.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Utils
{
    /// <summary>The dialogs open now.</summary>
    public static List<GameObject> ModalDialogs = new List<GameObject>();

    public static void ShowDialog(GameObject dialog)
    {
        dialog.SetActive(true);
        if (!ModalDialogs.Contains(dialog)) ModalDialogs.Add(dialog);
    }

    public static void CloseDialog(GameObject dialog)
    {
        ModalDialogs.Remove(dialog);
        dialog.SetActive(false);
    }
}
