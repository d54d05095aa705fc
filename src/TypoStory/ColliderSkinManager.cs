/*
 * Singleton that converts a physical skin width in centimetres into world units for the main
 * camera; ColliderSkin reads it every frame. The conversion goes from centimetres to inches to
 * screen pixels through the screen DPI, then measures that pixel span in world space at the depth
 * of the world origin.
 */
using UnityEngine;
using selsavio;

namespace TypoStory
{
    [AddComponentMenu("TypoStory/ColliderSkinManager")]
    public class ColliderSkinManager : MonoBehaviour
    {
        public float skinSizeInCentimeter = 0.5f;

        public float debug_SkinSizeInUnityUnit;

        private static ColliderSkinManager instance = null;
        private static float defaultDPI = 326.0f;//standard iphone4 DPI

        //------------------------------------------------------------------------
        public static ColliderSkinManager Instance
        {
            get { return instance; }
        }

        //------------------------------------------------------------------------
        public float SkinSize
        {
            get
            {
                float skinSizeInPixel = 0;
            // DPI is scaled by the screen scale-down factor; an unknown DPI, which Unity reports
            // as 0, falls back to defaultDPI.
            float _DPI = Screen.dpi * SetMaxScreenResolution_Mobile.EffectiveScreenScaleDown;
            if (_DPI <= 0) _DPI = defaultDPI;

            // e.g. 0.5 cm × 0.393701 in/cm × 326 dpi ≈ 64.2 pixels.
            skinSizeInPixel = skinSizeInCentimeter * 0.393701f * _DPI;


            // Both points are unprojected at the world origin's depth, so the span is measured on
            // that plane; with a perspective camera the result depends on that depth.
            float z = Camera.main.WorldToScreenPoint(Vector3.zero).z;
            Vector3 p1 = Camera.main.ScreenToWorldPoint(new Vector3(skinSizeInPixel, 0, z));
            Vector3 p2 = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, z));
            Vector3 sizeSkinInWorld = p1 - p2;
            float value = (sizeSkinInWorld).magnitude;

                debug_SkinSizeInUnityUnit = value;
                return value;
            }
        }

        //------------------------------------------------------------------------
        void Awake()
        {
            // A second instance logs a warning and destroys its whole GameObject, keeping the
            // first.
            if(instance == null)
            {
                instance = this;
            }
            else
            {
                Debug.LogWarning("A singleton can only be instantiated once!");
                Destroy(gameObject);
                return;
            }
        }

        //------------------------------------------------------------------------
        void OnDestroy()
        {
            // Only the registered instance clears the static, so destroying a rejected duplicate
            // leaves it set.
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
