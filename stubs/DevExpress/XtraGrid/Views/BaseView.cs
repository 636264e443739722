// Stand-in for DevExpress's BaseView (DevExpress.XtraGrid.Views.Base): the view a GridControl
// shows its data through.
using System.ComponentModel;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
