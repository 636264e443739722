/*
 * Row of the Ain_svcu table, filled from the Ain sheet and matched by num on import.
 */
namespace TapasApp.DAL
{
    public class Ain_svcu
    {
        public long AinID { get; set; }
        public string num { get; set; }
        public string id { get; set; }
        public string level { get; set; }
        public string app_name { get; set; }
    }
}
