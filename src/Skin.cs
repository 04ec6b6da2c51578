/*
 * Pairs the normal and the locked display objects of one skin.
 */
using UnityEngine;

[System.Serializable]
public class Skin
{
    public GameObject commonView;
    public GameObject lockedView;
}
