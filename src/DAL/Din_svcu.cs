/*
 * Row of the Din_svcu table, filled from the Din sheet and matched by num on import.
 */
namespace TapasApp.DAL
{
    public class Din_svcu
    {
        public long DinID { get; set; }
        public string num { get; set; }
        public string id { get; set; }
        public string level { get; set; }
        public string app_name { get; set; }
    }
}
