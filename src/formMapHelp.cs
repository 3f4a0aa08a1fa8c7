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

    public void Show(string _text, bool CloseCollider = false)
    {
        label.text = _text;
        Utils.ShowDialog(gameObject);
        transform.FindChild("Black").GetComponent<tk2dUIItem>().enabled = CloseCollider;
    }

    public void Close()
    {
        Close(false);
    }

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
