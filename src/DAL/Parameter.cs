/*
 * Typed parameter record: the default value, resolution, offset, minimum and maximum are nullable
 * decimals and may each be absent, whereas Parameters_svcu keeps its values as text.
 */
namespace TapasApp.DAL
{
    using System;
    
    public class Parameter
    {
        public long ParameterID { get; set; }
        public string Address { get; set; }
        public string Name { get; set; }
        public Nullable<decimal> DefaultValue { get; set; }
        public Nullable<decimal> Resolution { get; set; }
        public Nullable<decimal> Offset { get; set; }
        public Nullable<decimal> MinValue { get; set; }
        public Nullable<decimal> MaxValue { get; set; }
        public string Description { get; set; }
        public string HwAddress { get; set; }
    }
}
