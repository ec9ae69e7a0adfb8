// Stand-in for the Unity standard assets' BlurOptimized image effect (own code, written from the game's
// calls): there is no screen to blur, so it is a component the game switches on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : MonoBehaviour
	{
	}
}
