namespace TimeXServerV._1._0._0.Classes
{
    /// <summary>
    /// One monthly report of reports; dataTable holds the saved sheet as JSON rows of WorkDayStatus.
    /// </summary>
    class Reports
    {
        public string id { get; set; }
        public string kundenID { get; set; }
        public string year { get; set; }
        public string month { get; set; }
        public string urlaubTake { get; set; }
        public string dontworktag { get; set; }
        public string dataTable { get; set; }
    }
}
