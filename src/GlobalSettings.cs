using System;

/// <summary>
/// How GameEnvironment.BugReport handles logged errors and exceptions.
/// </summary>
public enum ErrorReportType
{
    /// <summary>Errors are not reported.</summary>
    none,
    /// <summary>The error text is spoken and copied to the clipboard for the player to send.</summary>
    msg,
    /// <summary>The error text and a screenshot are uploaded to the web site.</summary>
    upload,
}

/// <summary>
/// Start-up settings set on the GameEnvironment object in the first scene. The defaults check the
/// update server at start, as the released game does (the -scu argument skips the check), and
/// report no errors.
/// </summary>
[Serializable]
public class GlobalSettings
{
    /// <summary>
    /// Whether UpdateLayer checks the update server before loading, and whether the login screen
    /// hides the debug servers of ServerList_JY.
    /// </summary>
    public bool CheckUpdate = true;

    /// <summary>
    /// Client version, written into error report titles.
    /// </summary>
    public string Version = "1.0.0";

    public ErrorReportType errorReportType = ErrorReportType.none;
}
