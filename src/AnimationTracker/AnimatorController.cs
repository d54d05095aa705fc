using UnityEngine;

namespace AnimationTracker
{
    /// <summary>
    /// AnimatorControllerGroupで管理される対象
    /// </summary>
	[AddComponentMenu("AnimationTracker/AnimatorController")]
    public class AnimatorController : MonoBehaviour
    {
    }
}
