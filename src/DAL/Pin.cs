/*
 * Pin record holding pin name, function, name and description, all as text.
 */
namespace TapasApp.DAL
{
    public class Pin
    {
        public long PinID { get; set; }
        public string PinName { get; set; }
        public string PinFunction { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
