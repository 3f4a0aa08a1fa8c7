// Stand-in for 2D Toolkit (tk2d), which can't be had here: sprites that hold their settings.
// Nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;
    public int SortingOrder;

    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSlicedSprite : tk2dSprite
{
    public Vector2 dimensions;
}

/// <summary>A clickable area; the host calls the handlers that its clicks would call.</summary>
public class tk2dUIItem : MonoBehaviour
{
}
