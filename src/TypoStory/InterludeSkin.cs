/*
 * Serializable set of look settings for one interlude, read by the interlude skin components
 * through InterludeSkinManager.CurrentSkin.
 */
using System;
using UnityEngine;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [Serializable]
    public class InterludeSkin : SkinManager.Skin
    {
        [Tooltip("Interlude effect selection(0 == Line Fade, 1 == Line Scale, 2==Fade Clear, 3==Fade Clear Loop)")]
        public int interludeType;
        [Tooltip("background material displayed in interlude")]
        public Material backgroundMaterial;
        [Tooltip("color of the text")]
        public ColorAsset textColor;
        [Tooltip("color of the light")]
        public ColorAsset lightColor;
    }
}
