namespace TimeXServerV._1._0._0.Classes
{
    /// <summary>
    /// All members are strings, so each value is stored exactly as entered, with no parsing or
    /// validation.
    /// </summary>
    class WorkDayStatus
    {
        /// <summary>
        /// One day of a monthly report. The parameters carry the names of the properties, so a sheet
        /// saved as JSON reads back into the same rows.
        /// </summary>
        public WorkDayStatus(string Day, string TDay, string Kommt, string Geht, string Pause, string HourWork, string Abwesenheit, string Bemerkung)
        {
            this.Day = Day;
            this.TDay = TDay;
            this.Kommt = Kommt;
            this.Geht = Geht;
            this.Pause = Pause;
            this.HourWork = HourWork;
            this.Abwesenheit = Abwesenheit;
            this.Bemerkung = Bemerkung;
        }

        public string Day { get; set; }

        public string TDay { get; set; }
        public string Kommt { get; set; }

        public string Geht { get; set; }

        public string Pause { get; set; }

        public string HourWork { get; set; }

        public string Abwesenheit { get; set; }

        public string Bemerkung { get; set; }

    }
}
