// Stand-in for DevExpress's LabelControl (DevExpress.XtraEditors): a plain Windows Forms label
// that sizes itself to its text.
namespace DevExpress.XtraEditors
{
    public class LabelControl : System.Windows.Forms.Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }
    }
}
