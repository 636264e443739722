// Stand-in for DevExpress's BehaviorManager (DevExpress.Utils.Behaviors). The project attaches
// no behaviours, so it only has to exist as a component.
using System.ComponentModel;

namespace DevExpress.Utils.Behaviors
{
    public class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager(IContainer container)
        {
            container.Add(this);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
