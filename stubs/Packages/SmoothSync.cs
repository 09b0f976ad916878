// Stand-in for the SmoothSync package (not served): the transform sync component, here only a
// behaviour that can be disabled. Not the package's code; written from the game's calls.
using UnityEngine;

namespace Smooth
{
    public class SmoothSync : MonoBehaviour
    {
    }
}
