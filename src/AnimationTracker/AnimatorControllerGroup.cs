/*
 * Keeps a serialized list of AnimatorController components, which AutoFill rebuilds from those on
 * this object and its children.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AnimationTracker
{
    /// <summary>
    /// AnimatorControllerのグループを管理するクラス
    /// </summary>
	[AddComponentMenu("AnimationTracker/AnimatorControllerGroup")]
    public class AnimatorControllerGroup : MonoBehaviour
    {
        [SerializeField]
        List<AnimatorController> animatorControllers = new List<AnimatorController>();//コントロール対象

        public List<AnimatorController> AnimatorControllers { get { return animatorControllers; } }

        /// <summary>
        /// 子から自動で探して登録する
        /// </summary>
        public void AutoFill()
        {
            // Clearing first makes repeated AutoFill calls replace the list instead of adding
            // duplicates.
            animatorControllers.Clear();
            // Components on inactive objects are skipped, since includeInactive is not passed.
            var acs = GetComponentsInChildren<AnimatorController>();
            foreach (var ac in acs)
            {
                animatorControllers.Add(ac);//対象に追加
            }
        }
    }
}
