// Stand-in for DevExpress's GroupControl (DevExpress.XtraEditors): a panel with its Text as a
// caption, i.e. a Windows Forms group box.
using System.ComponentModel;

namespace DevExpress.XtraEditors
{
    public class GroupControl : System.Windows.Forms.GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
