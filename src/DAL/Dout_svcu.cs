/*
 * Row of the Dout_svcu table, filled from the Dout sheet and matched by num on import.
 */
namespace TapasApp.DAL
{
    public class Dout_svcu
    {
        public long DoutID { get; set; }
        public string num { get; set; }
        public string id { get; set; }
        public string level { get; set; }
        public string app_name { get; set; }
    }
}
