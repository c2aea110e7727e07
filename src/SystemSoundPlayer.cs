/// <summary>
/// The system's own sounds: SOUND/SE/SYS_&lt;name&gt; and SOUND/VOICE/SYS/SYS_VOICE_&lt;nn&gt;.
/// </summary>
public static class SystemSoundPlayer
{
    public enum SYS_SE
    {
        CLICK,
        CURSOR,
        CANCEL,
    }

    /// <summary>
    /// CLICK plays SYS_CLICK.
    /// </summary>
    public static void playSystemSe(SYS_SE se)
    {
        SoundManager.Instance.PlaySEAutoChannel("SYS_" + se);
    }

    /// <summary>
    /// "00" pads the index to two digits: 3 gives SYS_VOICE_03, while 123 stays SYS_VOICE_123.
    /// </summary>
    public static void playSystemVoice(int index)
    {
        SoundManager.Instance.PlayVoice("SYS_VOICE_" + index.ToString("00"), true);
    }
}
