/*
 * Row of the Pin_svcu table, filled from the Pin sheet and matched by num.
 */
namespace TapasApp.DAL
{
    public class Pin_svcu
    {
        public long PinID { get; set; }
        public string num { get; set; }
        public string id { get; set; }
        public string level { get; set; }
        public string app_name { get; set; }
    }
}
