// Stand-in for DevExpress's FormAssistant (DevExpress.XtraBars). It has nothing to do here: the
// form keeps its Windows Forms frame.
namespace DevExpress.XtraBars
{
    public class FormAssistant : System.ComponentModel.Component
    {
    }
}
