namespace TImeX24_Server.Modals
{
    /// <summary>
    /// All members are strings, so each value is stored exactly as entered, with no parsing or
    /// validation.
    /// </summary>
    class Demo
    {
        public string Day { get; set; }

        public string TDay { get; set; }
        public string Kommt { get; set; }

        public string Geht { get; set; }

        public string Pause { get; set; }

        public string HourWork { get; set; }

        public string Abwesenheit { get; set; }

    }
}
