// Stand-in for frame8's ScrollbarFixer8 (shipped with OSA): sits on a scrollbar's object and sets
// the scroll position through it, so the scroll view that follows the scrollbar moves too.
using UnityEngine;
using UnityEngine.UI;

namespace frame8.Logic.Misc.Visual.UI.MonoBehaviours
{
    public class ScrollbarFixer8 : MonoBehaviour
    {
        /// <summary>0 is the bottom, 1 the top.</summary>
        public void SetVerticleNormalizedPosition(float normalizedPosition)
        {
            Scrollbar scrollbar = GetComponent<Scrollbar>();
            if (scrollbar != null) scrollbar.value = normalizedPosition;
        }
    }
}
