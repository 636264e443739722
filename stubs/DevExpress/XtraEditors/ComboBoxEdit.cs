// Stand-in for DevExpress's ComboBoxEdit (DevExpress.XtraEditors): a Windows Forms drop-down
// list showing Properties.Items. Setting SelectedIndex raises SelectedIndexChanged.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : ComboBox
    {
        private readonly RepositoryItemComboBox properties = new RepositoryItemComboBox();

        public ComboBoxEdit()
        {
            // This stub refuses typed text, unlike DevExpress's ComboBoxEdit, which accepts it by
            // default.
            DropDownStyle = ComboBoxStyle.DropDownList;
            properties.Items.Changed += ItemsChanged;
        }

        public RepositoryItemComboBox Properties { get { return properties; } }

        private void ItemsChanged()
        {
            BeginUpdate();
            Items.Clear();
            foreach (object item in properties.Items)
            {
                Items.Add(item);
            }
            EndUpdate();
        }
    }
}
