// Stand-in for ex2D (2D sprite/text toolkit for Unity): exSpriteBorder, a nine-slice border sprite holding its size.
using UnityEngine;

public class exSpriteBorder : MonoBehaviour
{
    public float width = 1f;
    public float height = 1f;
}
