/// <summary>
/// Languages the game can be set to; English is its only member.
/// </summary>
public enum eSupportedLanguages
{
    English
}
