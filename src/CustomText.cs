/*
 * A Text subclass that adds one public string field, azaza.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomText : Text
{
    public string azaza;
}
