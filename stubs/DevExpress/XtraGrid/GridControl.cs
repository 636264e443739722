// Stand-in for DevExpress's GridControl (DevExpress.XtraGrid): shows the rows of DataSource
// through its MainView.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class EmbeddedNavigator
    {
        public Padding Margin { get; set; }
    }

    public class GridControl : Control, ISupportInitialize
    {
        private readonly EmbeddedNavigator embeddedNavigator = new EmbeddedNavigator();
        private readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        private readonly ItemCollection<BaseView> viewCollection = new ItemCollection<BaseView>();

        public object DataSource { get; set; }
        public BaseView MainView { get; set; }
        public object MenuManager { get; set; }
        public EmbeddedNavigator EmbeddedNavigator { get { return embeddedNavigator; } }
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
        public ItemCollection<BaseView> ViewCollection { get { return viewCollection; } }

        public event KeyEventHandler ProcessGridKey;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
