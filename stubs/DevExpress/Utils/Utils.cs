// Stand-in for DevExpress's small utility types (DevExpress.Utils, DevExpress.Data):
// DefaultBoolean, the appearance objects, KeyShortcut, ToolTipAnchor, HorzAlignment and
// UnboundColumnType, with the members the project's designers set.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public enum HorzAlignment { Default, Near, Center, Far }

    public enum ToolTipAnchor { Default }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; private set; }
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>Colours and text options of a grid row, cell or header.</summary>
    public class AppearanceObject
    {
        private readonly AppearanceOptions options = new AppearanceOptions();
        private readonly TextOptions textOptions = new TextOptions();

        public Color BackColor { get; set; }
        public AppearanceOptions Options { get { return options; } }
        public TextOptions TextOptions { get { return textOptions; } }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }
}

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
