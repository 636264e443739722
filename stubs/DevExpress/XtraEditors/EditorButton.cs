// Stand-in for DevExpress's EditorButton and its companions (DevExpress.XtraEditors.Controls):
// the buttons of a button editor, their kinds, the click arguments and the text edit styles.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Ellipsis, Combo, Glyph }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButtonImageOptions
    {
        public Image Image { get; set; }
    }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
            Caption = "";
            Enabled = true;
            Visible = true;
            ImageOptions = new EditorButtonImageOptions();
        }

        /// <summary>
        /// This stub keeps only kind, caption, enabled, visible and image options and drops width,
        /// side, shortcut, appearances, tooltip, tag and supertip, which DevExpress's EditorButton
        /// keeps as properties.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut,
            SerializableAppearanceObject appearance, SerializableAppearanceObject appearanceHovered,
            SerializableAppearanceObject appearancePressed, SerializableAppearanceObject appearanceDisabled,
            string toolTip, object tag, object superTip, ToolTipAnchor toolTipAnchor)
        {
            Kind = kind;
            Caption = caption;
            Enabled = enabled;
            Visible = visible;
            ImageOptions = imageOptions;
        }

        public ButtonPredefines Kind { get; private set; }
        public string Caption { get; private set; }
        public bool Enabled { get; private set; }
        public bool Visible { get; private set; }
        public EditorButtonImageOptions ImageOptions { get; private set; }
    }

    public class EditorButtonCollection : ItemCollection<EditorButton>
    {
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
