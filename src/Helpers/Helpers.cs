/*
 * Static helpers that locate the MainForm above a control and turn raw text into nullable numbers
 * or whitespace-free strings.
 */
using System.Windows.Forms;

namespace TapasApp.Helpers
{
    public static class Helpers
    {
        /// <summary>
        /// Returns the control itself or its nearest ancestor that is MainForm; if there is none,
        /// the recursion reaches a null parent and throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "<Pending>")]
        public static Control GetParentControl(this Control _control)
        {
            if (_control is MainForm)
                return _control;
            else if (_control.Parent is MainForm)
                return _control.Parent;
            return GetParentControl(_control.Parent);
        }

        public static int? ToNullableInt(string s)
        {
            if (int.TryParse(s, out int i)) return i;
            return null;
        }

        public static decimal? ToNullableDecimal(string s)
        {
            if (decimal.TryParse(s, out decimal i)) return i;
            return null;
        }

        /// <summary>
        /// Removes tabs, line breaks and all spaces, inner ones included, so "a b" becomes "ab";
        /// blank input returns null.
        /// </summary>
        public static string CleanString(string s)
        {
            s = System.Text.RegularExpressions.Regex.Replace(s, @"\t|\n|\r", "");
            s = s.Replace(" ", "");

            if (s.Length == 0)
                s = null;

            return s;
        }

    }
}
