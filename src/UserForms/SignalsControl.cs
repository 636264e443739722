// Compile skeleton; replaced by the signals job.
using System.Windows.Forms;

namespace TapasApp.UserForms
{
    public partial class SignalsControl : UserControl
    {
        public SignalsControl() { }
    }
}
