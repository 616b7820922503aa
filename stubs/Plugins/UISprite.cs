// Stand-in for NGUI's UISprite: the colour it is drawn with.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
}
