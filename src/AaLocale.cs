/*
 * Two locale enums; LocaleCode adds Default and orders members differently.
 */
using UnityEngine;

public enum LocaleCode {
    Default,
	EN,
    CN,
    RU
}
    
public enum LocaleID{
    EN,
    RU,
    CN
}
