/*
 * Recolours the sibling UI Text with the skin's text colour.
 */
using selsavio;
using UnityEngine;
using UnityEngine.UI;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [ExecuteInEditMode]
    [AddComponentMenu("TypoStory/InterludeSkinComponent_TextColor")]
    public class InterludeSkinComponent_TextColor : InterludeSkinComponent
    {
        private Text textComponent;

        //------------------------------------------------------------------------
        Text Text
        {
            get{
                if(textComponent == null)
                {
                    textComponent = GetComponent<Text>();
                }
                return textComponent;
            }
        }

        //------------------------------------------------------------------------
        protected override void OnSkinChange(InterludeSkin skin)
        {
            // Only RGB comes from the asset and the Text keeps its existing alpha, e.g. asset
            // (0,0,1,1) on text with alpha 0.3 gives (0,0,1,0.3).
            Color col = skin.textColor.color;
            col.a = Text.color.a;
            Text.color = col;
        }
    }
}
