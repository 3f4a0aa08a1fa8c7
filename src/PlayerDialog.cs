/*
 * Serializable list of dialog strings, held by PlayerSaveData and starting empty.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

[System.Serializable]
public class PlayerDialog {

    public List<string> Dialogs = new List<string>();

}
