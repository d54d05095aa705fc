using UnityEngine;
using selsavio;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [AddComponentMenu("TypoStory/InterludeSkip")]
    public class InterludeSkip : MonoBehaviour 
    {
    }
}
