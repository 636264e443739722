// Stand-in for DevExpress's LabelControl (DevExpress.XtraEditors): a plain Windows Forms label.
namespace DevExpress.XtraEditors
{
    public class LabelControl : System.Windows.Forms.Label
    {
    }
}
