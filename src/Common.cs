/// <summary>
/// Names of the sound clips, loaded from Resources by CSoundManager.
/// </summary>
public class Common
{
    public const string Music_MainMenu = "Music_MainMenu";
    public const string Music_BG = "Music_BG";
    public const string SFX_Click = "SFX_Click";
    public const string SFX_Strike = "SFX_Strike";
    public const string SFX_HomeRun = "SFX_HomeRun";
    public const string SFX_GlassBreak = "SFX_GlassBreak";
    public const string SFX_Bathit = "SFX_Bathit";
}
