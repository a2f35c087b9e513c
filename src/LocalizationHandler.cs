/*
 * Singleton created on first access to Instance. Its GetLocalizedString returns string.Empty for
 * any string and language, and Initialize has an empty body.
 */
using UnityEngine;

public class LocalizationHandler
{
    private static LocalizationHandler _Instance;

    public LocalizationHandler() { }

    public static LocalizationHandler Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new LocalizationHandler();
            }
            return _Instance;
        }
    }

    void Initialize()
    {
    }

    public string GetLocalizedString(string actualString, eSupportedLanguages language)
    {
        return string.Empty;
    }              
}
