/*
 * Row of the DTCs sheet, all text, matched by id on import and written back starting at sheet row
 * 6.
 */
namespace TapasApp.DAL
{
    public class Dtc_svcu
    {
        public long DtcID { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public string severity { get; set; }
        public string reset_time { get; set; }
        public string count_limit { get; set; }
    }
}
