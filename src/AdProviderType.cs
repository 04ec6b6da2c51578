/// <summary>
/// Ad provider choices, with None as the default zero value.
/// </summary>
public enum ADProviderType
{
    None,
    Appodeal,
    Admob,
    Heyzap,
    Unityads
}
