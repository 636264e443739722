// Stand-in for DevExpress's SimpleButton (DevExpress.XtraEditors): a plain Windows Forms button.
namespace DevExpress.XtraEditors
{
    public class SimpleButton : System.Windows.Forms.Button
    {
    }
}
