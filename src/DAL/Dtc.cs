/*
 * Typed Dtc record: unlike Dtc_svcu, which holds every column as text, the reset time and error
 * count limit are nullable numbers.
 */
namespace TapasApp.DAL
{
    using System;
    
    public class Dtc
    {
        public long DtcID { get; set; }
        public string Address { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string FaultSeverity { get; set; }
        public Nullable<long> ResetTime { get; set; }
        public Nullable<long> ErrorCountLimit { get; set; }
    }
}
