// Stand-in for NGUI's UIAtlas: the sprite sheet a UISprite refers to (no sprite data is kept).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
