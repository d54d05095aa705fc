/*
 * Asset wrapper around one InterludeSkin, so a skin can be referenced by chapters and by the skin
 * manager's defaults.
 */
using System;
using UnityEngine;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [Serializable]
    public class InterludeSkinAsset : ScriptableObject
    {
        public InterludeSkin skin = new InterludeSkin();

        //------------------------------------------------------------------------
        public InterludeSkin Skin
        {
            get { return skin; }
        }
    }
}
