/*
 * Two plain row types with id and name. GrundeClass also has an edittable string.
 */
namespace TimeXServerV._1._0._0
{
    class GrundeClass
    {
        public string id { get; set; }
        public string name { get; set; }
        public string edittable { get; set; }
    }

    class GroupeClass
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
