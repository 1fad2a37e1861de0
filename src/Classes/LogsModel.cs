namespace TimeXServerV._1._0._0.Classes
{
    /// <summary>
    /// One clock-in record of besuche with the names joined from kunden. The order of the fields is the order
    /// of the grid's columns: AdminLogs edits column 4 as the date and column 5 as the time. A condition of
    /// "Kommen" is a clock-in, anything else a clock-out.
    /// </summary>
    class LogsModel
    {
        public string id { get; set; }
        public string cardID { get; set; }
        public string vorname { get; set; }
        public string nachname { get; set; }
        public string date { get; set; }
        public string time { get; set; }
        public string condition { get; set; }
    }
}
