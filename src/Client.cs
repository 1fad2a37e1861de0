/*
 * Holds one client's id, name and IP address as a grid row.
 */
namespace TimeXServerV._1._0._0
{ 
    class Client
    {
        public string id { get; set; }

        public string clientName { get; set; }

        public string clientIP { get; set; }
    }
}
