// Stand-in for the Anima2D sprite mesh animation: a plain component holding the frame shown.
using UnityEngine;

namespace Anima2D
{
    public class SpriteMeshAnimation : MonoBehaviour
    {
        public int frame;
    }
}
