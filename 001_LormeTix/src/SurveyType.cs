namespace LormeTix
{
    /// <summary>
    /// The kinds of CooWire a workbook holds, as stored in config cell C41 and in Servey.SurveyType:
    /// 0 is a survey with questions, 1 an announcement (a mail body without questions). The code
    /// names each kind in more than one way; the names of one kind share its value.
    /// </summary>
    public static class SurveyType
    {
        /// <summary>A survey with questions.</summary>
        public const int New = 0;
        /// <summary>A survey with questions (the send loop's name for it).</summary>
        public const int Anoymous = 0;
        /// <summary>An announcement.</summary>
        public const int Announcement = 1;
        /// <summary>An announcement (the send loop's spelling).</summary>
        public const int Annoucenment = 1;
        /// <summary>An announcement, as the new-survey wizard calls it.</summary>
        public const int Promotion = 1;
    }

    /// <summary>
    /// The same kinds as SurveyType, as an enum.
    /// </summary>
    public enum SURVEY_TYPE
    {
        EMAIL_SURVEY = 0,
        ANNOUNCEMENT = 1
    }
}
