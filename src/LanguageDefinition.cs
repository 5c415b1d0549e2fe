using System;

/// <summary>
/// One language the application offers, by its two-letter code ("en", "hu").
/// </summary>
[Serializable]
public class LanguageDefinition
{
    public string languageCode;
}
