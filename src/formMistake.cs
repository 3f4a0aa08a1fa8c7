using UnityEngine;

/// <summary>
/// The dialog that tells of a mistake on a level that allows none.
/// </summary>
public class formMistake : MonoBehaviour {

    public void Show()
    {
        Utils.ShowDialog(gameObject);
    }

    public void Close()
    {
        Utils.CloseDialog(gameObject);
    }
}
