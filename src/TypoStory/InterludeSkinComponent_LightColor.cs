/*
 * Recolours the sibling Light from the skin's light colour asset, taking its colour and intensity.
 */
using selsavio;
using UnityEngine;
using UnityEngine.UI;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [ExecuteInEditMode]
    [AddComponentMenu("TypoStory/InterludeSkinComponent_LightColor")]
    public class InterludeSkinComponent_LightColor : InterludeSkinComponent
    {
        private Light light;

        //------------------------------------------------------------------------
        Light Light
        {
            get
            {
                if(light == null)
                {
                    light = GetComponent<Light>();
                }
                return light;
            }
        }

        //------------------------------------------------------------------------
        protected override void OnSkinChange(InterludeSkin skin)
        {
            // Only RGB comes from the asset and the light keeps its own alpha, e.g. asset
            // (1,0,0,0.2) on a light with alpha 1 gives (1,0,0,1).
            Color col = skin.lightColor.color;
            col.a = Light.color.a;
            Light.color = col;
            Light.intensity = skin.lightColor.intensity;
        }
    }
}
