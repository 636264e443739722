// Stand-in for DevExpress's repository items (DevExpress.XtraEditors.Repository): the editor
// settings a grid column uses for its cells. RepositoryItemButtonEdit gives a button cell whose
// click raises ButtonClick; RepositoryItemComboBox gives a drop-down of its Items.
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public bool AutoHeight { get; set; }
        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItem
    {
        private readonly EditorButtonCollection buttons = new EditorButtonCollection();

        public EditorButtonCollection Buttons { get { return buttons; } }
        public TextEditStyles TextEditStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(object sender, EditorButton button)
        {
            ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(button));
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBoxItemCollection items = new ComboBoxItemCollection();

        public ComboBoxItemCollection Items { get { return items; } }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
    }

    /// <summary>The items of a combo box; Changed tells the editor showing them.</summary>
    public class ComboBoxItemCollection : ItemCollection<object>
    {
    }

    public class RepositoryItemCollection : ItemCollection<RepositoryItem>
    {
    }
}
