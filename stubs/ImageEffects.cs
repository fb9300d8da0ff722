// Stand-in for the Standard Assets image effects: Bloom as a plain camera component holding its threshold.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : MonoBehaviour
    {
        public float bloomThreshold = 0.5f;
    }
}
