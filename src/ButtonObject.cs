/*
 * Serializable record pairing a scene object with its normal and selected sprites.
 */
using UnityEngine;

    [System.Serializable]
    public class ButtonObject
    {
        public GameObject Obj;
        public Sprite normalSprite;
        public Sprite selectedSprite;
        public bool istext;
    }
