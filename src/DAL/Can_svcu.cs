/*
 * Row of the CAN sheet as stored in DbEntities.Can_svcu, with every field as text except Row_NR.
 * On import, only the first data row gets the diag_*, xcp_* and Row_NR values; later rows keep
 * empty strings and 0.
 */
namespace TapasApp.DAL
{
    using System;
    
    public class Can_svcu
    {
        public long CanID { get; set; }
        public string name { get; set; }
        public string rx_id { get; set; }
        public string tx_id { get; set; }
        public string diag_rx_id { get; set; }
        public string diag_tx_id { get; set; }
        public string xcp_can_channel { get; set; }
        public string xcp_rx_id { get; set; }
        public string xcp_tx_id { get; set; }
        public string xcp_hb_rx_id { get; set; }
        public string xcp_hb_tx_id { get; set; }
        public Nullable<long> Row_NR { get; set; }
       
    }
}
