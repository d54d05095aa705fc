using UnityEngine;

namespace selsavio
{
    /// <summary>
    /// 用于在场景视图拉取GameObject时，方便选取到父物体，而不是自己。如果脚本继承该类。
    /// </summary>
    [SelectionBase]
    public class SelectionBase : MonoBehaviour
    {
    }
}
