using UnityEngine;
using System;

public class formMapHelp : MonoBehaviour {

    public TMPro.TextMeshPro label;
    public Action OnHelpClosed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// With CloseCollider false, Close() does nothing until Close(true) is called. The label always
    /// moves to TextY, -1 by default.
    /// </summary>
    public void Show(string _text, bool CloseCollider = false, float TextY = -1)
    {
        label.text = _text;
        // The text stands at TextY, so that the cards a hint raises stay uncovered.
        label.transform.localPosition = new Vector3(label.transform.localPosition.x, TextY, label.transform.localPosition.z);
        Utils.ShowDialog(gameObject);
        transform.FindChild("Black").GetComponent<tk2dUIItem>().enabled = CloseCollider;
    }

    public void Close()
    {
        Close(false);
    }

    /// <summary>
    /// EnableUIItem forces the Black item on before the check. OnHelpClosed is cleared after it
    /// runs, so each assignment fires at most once.
    /// </summary>
    public void Close(bool EnableUIItem = false)
    {
        if(EnableUIItem)
        {
            transform.FindChild("Black").GetComponent<tk2dUIItem>().enabled = true;
        }

        if (!transform.FindChild("Black").GetComponent<tk2dUIItem>().enabled)
            return;

        Utils.CloseDialog(gameObject);
        if (OnHelpClosed != null) OnHelpClosed();
        OnHelpClosed = null;
    }

}
