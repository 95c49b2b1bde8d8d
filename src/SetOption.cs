namespace GameCommon
{
    /// <summary>
    /// Volume options that Ctrl+Shift+Left/Right steps through (AudioManager); sound volume is the
    /// first and music volume the last.
    /// </summary>
    public enum SetOption : byte
    {
        SoundVolume = 0,
        VoiceVolume = 1,
        VoiceMsgVolume = 2,
        MusicVolume = 3,
    }

    /// <summary>
    /// Commands of MusicController.SetMusic: 0 fades out and stops, 1 fades in and plays, 2 fades
    /// out and pauses.
    /// </summary>
    public enum SetMusic : ushort
    {
        MusicOff = 0,
        MusicOn = 1,
        MusicPause = 2,
    }
}
