/*
 * Applies the current interlude skin's background material to the sibling Image, which is looked
 * up on first use and cached.
 */
using selsavio;
using UnityEngine;
using UnityEngine.UI;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [ExecuteInEditMode]
    [AddComponentMenu("TypoStory/InterludeSkinComponent_BackgroundColor")]
    public class InterludeSkinComponent_BackgroundColor : InterludeSkinComponent
    {
        private Image image;

        //------------------------------------------------------------------------
        Image Image
        {
            get
            {
                // Fetched again whenever the cached reference is null, so it recovers if the Image
                // is removed and added back.
                if(image == null)
                {
                    image = GetComponent<Image>();
                }
                return image;
            }
        }

        //------------------------------------------------------------------------
        protected override void OnSkinChange(InterludeSkin skin)
        {
            // The skin's material is assigned as is, including when it is null.
            Image.material = skin.backgroundMaterial;
        }
    }
}
