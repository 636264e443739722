/*
 * Row of the Pout sheet, matched by num on import; pwm_freq and pwm_dc come from columns 4 and 5.
 */
namespace TapasApp.DAL
{
    public class Pout_svcu
    {
        public long PoutID { get; set; }
        public string num { get; set; }
        public string id { get; set; }
        public string level { get; set; }
        public string app_name { get; set; }
        public string pwm_freq { get; set; }
        public string pwm_dc { get; set; }
    }
}
