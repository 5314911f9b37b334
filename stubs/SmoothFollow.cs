// Stand-in for the standard assets' follow camera: it holds the height the game sets.
namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : UnityEngine.MonoBehaviour
	{
		public float height;
	}
}
