namespace LormeTix
{
    /// <summary>
    /// The kinds of CooWire a workbook holds, as stored in config cell C41 and in Servey.SurveyType:
    /// 0 is a survey with questions, 1 an announcement (a mail body without questions).
    /// </summary>
    public static class SurveyType
    {
        /// <summary>A survey with questions.</summary>
        public const int New = 0;
        /// <summary>An announcement.</summary>
        public const int Announcement = 1;
    }
}
