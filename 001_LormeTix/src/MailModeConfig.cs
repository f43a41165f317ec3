namespace LormeTix
{
    /// <summary>
    /// How mail goes out: the values of the MailMode setting (EasyRosterLinkConfig), as frmConfig
    /// stores them. Redemption sends through the Outlook profile, Default through the built-in
    /// service account, the others through an SMTP server.
    /// </summary>
    public enum MailModeConfig
    {
        Redemption = 0,
        SMTP = 1,
        Default = 2,
        Gmail = 3,
        Hotmail = 4,
        AOL = 5
    }
}
