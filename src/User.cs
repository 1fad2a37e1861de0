namespace TimeXServerV._1._0._0
{
    /// <summary>
    /// A member of staff, one row of kunden. Every field is a string, as the pages show and store it.
    /// </summary>
    public class User
    {
        public string id { get; set; }
        public string vorname { get; set; }
        public string nachname { get; set; }
        public string cardID { get; set; }
        public string foto { get; set; }
        public string prof { get; set; }
        public string status { get; set; }
        public string dayHourTime { get; set; }
        public string monthHourTime { get; set; }
        public string firstdaywork { get; set; }
        public string lastdaywork { get; set; }
        public string urlaubLeft { get; set; }
        public string urlaubDefault { get; set; }
        public string pauseTag { get; set; }
    }
}
