/*
 * Row of the Parameters sheet kept as raw text; the import matches rows by address, so address
 * acts as the key.
 */
namespace TapasApp.DAL
{
    public class Parameters_svcu
    {
        public long ParamID { get; set; }
        public string address { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public string default_val { get; set; }
        public string res { get; set; }
        public string offset_ { get; set; }
    }
}
