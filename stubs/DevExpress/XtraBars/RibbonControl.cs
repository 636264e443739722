// Stand-in for DevExpress's RibbonControl, RibbonPage and RibbonPageGroup
// (DevExpress.XtraBars.Ribbon): a strip docked at the top showing each page as a tab, each
// group as a captioned box and each item link as a button that raises the item's ItemClick.
// MergeRibbon shows another ribbon's pages in this one.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013 }

    /// <summary>A captioned part of a ribbon holding its child parts; Changed reports a change to either.</summary>
    public abstract class RibbonElement<TChild> : Component
    {
        private readonly ItemCollection<TChild> children = new ItemCollection<TChild>();
        private string text = "";

        protected RibbonElement()
        {
            children.Changed += () => Changed?.Invoke();
        }

        public string Name { get; set; }

        public string Text
        {
            get { return text; }
            set { text = value; Changed?.Invoke(); }
        }

        protected ItemCollection<TChild> Children { get { return children; } }

        internal event Action Changed;
    }

    public class RibbonPageGroup : RibbonElement<BarItem>
    {
        public ItemCollection<BarItem> ItemLinks { get { return Children; } }
    }

    public class RibbonPage : RibbonElement<RibbonPageGroup>
    {
        public ItemCollection<RibbonPageGroup> Groups { get { return Children; } }
    }

    public class RibbonControl : Control, ISupportInitialize
    {
        private const int RibbonHeight = 124;
        private readonly ItemCollection<RibbonPage> pages = new ItemCollection<RibbonPage>();
        private readonly ItemCollection<BarItem> items = new ItemCollection<BarItem>();
        private readonly BarButtonItem expandCollapseItem = new BarButtonItem();
        private readonly List<RibbonControl> merged = new List<RibbonControl>();
        private readonly List<Action> unwatch = new List<Action>();
        private readonly TabControl tabs = new TabControl();
        private bool initializing;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = RibbonHeight;
            tabs.Dock = DockStyle.Fill;
            Controls.Add(tabs);
            pages.Changed += Rebuild;
        }

        public ItemCollection<RibbonPage> Pages { get { return pages; } }
        public ItemCollection<BarItem> Items { get { return items; } }
        /// <summary>
        /// The expand/collapse item is never shown or wired to anything in this stub; in DevExpress
        /// it is the ribbon's own button for minimizing and restoring the ribbon.
        /// </summary>
        public BarButtonItem ExpandCollapseItem { get { return expandCollapseItem; } }
        public int MaxItemId { get; set; }
        /// <summary>
        /// RibbonStyle is stored and never read in this stub, so every style gives the same look,
        /// unlike DevExpress, where the style changes how the ribbon is drawn.
        /// </summary>
        public RibbonControlStyle RibbonStyle { get; set; }

        /// <summary>Shows the pages of <paramref name="ribbon"/> after this ribbon's own pages.</summary>
        public void MergeRibbon(RibbonControl ribbon)
        {
            if (!merged.Contains(ribbon))
            {
                merged.Add(ribbon);
                ribbon.pages.Changed += Rebuild;
            }
            Rebuild();
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            Rebuild();
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Any height a caller or designer sets is replaced by the fixed RibbonHeight in this
            // stub; DevExpress's ribbon works out its own height.
            base.SetBoundsCore(x, y, width, RibbonHeight, specified);
        }

        private void Rebuild()
        {
            if (initializing)
            {
                return;
            }
            foreach (Action undo in unwatch)
            {
                undo();
            }
            unwatch.Clear();
            string selected = tabs.SelectedTab == null ? null : tabs.SelectedTab.Text;
            List<TabPage> old = tabs.TabPages.Cast<TabPage>().ToList();
            tabs.TabPages.Clear();
            foreach (TabPage tab in old)
            {
                tab.Dispose();
            }
            foreach (RibbonPage page in pages.Concat(merged.SelectMany(r => r.pages)))
            {
                Watch(page);
                TabPage tab = new TabPage(page.Text);
                FlowLayoutPanel groupsPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
                foreach (RibbonPageGroup group in page.Groups)
                {
                    Watch(group);
                    groupsPanel.Controls.Add(CreateGroupBox(group));
                }
                tab.Controls.Add(groupsPanel);
                tabs.TabPages.Add(tab);
                if (page.Text == selected)
                {
                    tabs.SelectedTab = tab;
                }
            }
        }

        private GroupBox CreateGroupBox(RibbonPageGroup group)
        {
            GroupBox box = new GroupBox { Text = group.Text, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            FlowLayoutPanel buttons = new FlowLayoutPanel
            {
                Location = box.DisplayRectangle.Location,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                WrapContents = false,
            };
            foreach (BarItem item in group.ItemLinks)
            {
                Watch(item);
                Button button = new Button
                {
                    Text = item.Caption,
                    Image = item.ImageOptions.LargeImage ?? item.ImageOptions.Image,
                    TextImageRelation = TextImageRelation.ImageAboveText,
                    AutoSize = true,
                    MinimumSize = new Size(64, 0),
                };
                BarItem clicked = item;
                button.Click += (sender, e) => clicked.RaiseItemClick(this);
                buttons.Controls.Add(button);
            }
            box.Controls.Add(buttons);
            return box;
        }

        private void Watch<T>(RibbonElement<T> element)
        {
            element.Changed += Rebuild;
            unwatch.Add(() => element.Changed -= Rebuild);
        }

        private void Watch(BarItem item)
        {
            item.Changed += Rebuild;
            unwatch.Add(() => item.Changed -= Rebuild);
        }
    }
}
