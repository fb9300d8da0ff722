// Stand-in for the 2DxFX sprite shader effects: plain components holding the effect settings the scripts change.
using UnityEngine;

public class _2dxFX_Jelly : MonoBehaviour
{
    public float Speed = 1;
    public float Heat = 1;
}

public class _2dxFX_Slim : MonoBehaviour
{
    public float TurnToLiquid = 1;
}
