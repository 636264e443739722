// Stand-in for DevExpress's BarItem and BarButtonItem (DevExpress.XtraBars): the commands a
// ribbon shows as buttons; a click raises ItemClick.
using System;
using System.Drawing;

namespace DevExpress.XtraBars
{
    public class BarItemImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
    }

    public class BarItem : System.ComponentModel.Component
    {
        private readonly BarItemImageOptions imageOptions = new BarItemImageOptions();
        private string caption = "";

        public int Id { get; set; }
        public string Name { get; set; }
        public BarItemImageOptions ImageOptions { get { return imageOptions; } }

        public string Caption
        {
            get { return caption; }
            set { caption = value; Changed?.Invoke(); }
        }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Raised when the caption changes, so that a ribbon showing the item redraws it.</summary>
        internal event Action Changed;

        internal void RaiseItemClick(object sender)
        {
            ItemClick?.Invoke(sender, new ItemClickEventArgs(this));
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
}
