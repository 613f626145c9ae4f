// Stand-in for 2D Toolkit, a paid asset that can't be had here: a sprite keeps its scale, colour
// and sprite name, so that a host can show them.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Vector3 scale = Vector3.one;
    public Color color = new Color(1, 1, 1);
    public string spriteName = "";

    public void SetSprite(string _name)
    {
        spriteName = _name;
    }
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
