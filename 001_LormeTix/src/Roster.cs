namespace LormeTix
{
    /// <summary>
    /// One recipient of a survey: address, name, reply mode and send status. Mode holds the real
    /// value ("Form" or "Email"); ModeText is the same mode as the user sees it (MT_0115). A mode
    /// that is already display text is shown unchanged.
    /// </summary>
    public class Roster
    {
        private string _ID = "";

        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _Email = "";

        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        private string _Name = "";

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Mode = "";

        public string Mode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }

        /// <summary>
        /// The display text of Mode, e.g. "Email" for "Email" and "Web Form" for "Form".
        /// </summary>
        public string ModeText
        {
            get
            {
                return RosterSystem.ChangeReplyModeFromRealValueToDisplayValue(_Mode, RosterSystem.InitailReplyModeHashTable());
            }
        }

        private string _Status = "";

        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
    }
}
