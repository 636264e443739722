/*
 * Stands in for a user in UI tests, working through the real controls on the calling thread.
 * Message boxes and file dialogs are answered by a polling timer that runs while the test pumps
 * messages in WaitFor or DoEvents. Typing and clicks go to the DataGridView behind a GridControl;
 * clicks are sent as window messages straight to its WndProc through reflection. All is the
 * depth-first walk over a control tree that the other lookups share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;

namespace TapasApp.Tests
{
    /// <summary>
    /// Acts as a user on grids and ribbons, on their thread; rows count as shown. AddRow and
    /// EditCell type into the cells (a drop-down's item is picked), then leave the row.
    /// </summary>
    internal static class UiDriver
    {
        /// <summary>
        /// These binding flags reach Control's non-public instance members, namely WndProc and the
        /// message box's private text field.
        /// </summary>
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// The dialog timer sets this to the text of the last box it answered; it is null before
        /// any answer.
        /// </summary>
        public static string LastMessage { get; private set; }

        /// <summary>Answers the next message boxes or file dialogs on this thread (modal forms under Mono).</summary>
        public static void AnswerNextMessageBox(DialogResult answer, int boxes = 1)
        {
            // A Windows Forms timer ticks only while the UI thread pumps messages, so a modal loop
            // or WaitFor is what lets it answer.
            var timer = new Timer { Interval = 50 };
            Form answered = null;
            timer.Tick += (s, e) =>
            {
                // Remembering the box just answered keeps a box that is still closing from being
                // answered and counted twice.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f != answered);
                if (box == null)
                    return;
                // The count is decremented before answering, so with boxes = 2 the timer is
                // disposed on the second box and answers no more.
                if (--boxes == 0)
                    timer.Dispose();
                answered = box;
                // If the form has no such private field, its caption is used instead.
                LastMessage = (string)box.GetType().GetField("msgbox_text", Hidden)?.GetValue(box) ?? box.Text;
                // Setting DialogResult on a modal form closes it and returns that result to the
                // code that showed it.
                box.DialogResult = answer;
            };
            timer.Start();
        }

        public static void WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            // DoEvents lets timers, queued clicks and loads run between checks. After timeoutMs
            // the wait fails with a TimeoutException.
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException();
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public static GridControl Grid(Control screen) => All(screen).OfType<GridControl>().First();

        public static void AddRow(GridControl grid, params (string caption, string text)[] cells)
        {
            foreach (var cell in cells)
                Type(grid, grid.View.DataRowCount, cell.caption, cell.text);
            // Moving off the row makes the grid commit it, together with any checks that run on
            // commit.
            LeaveRow(grid.Table);
        }

        public static void EditCell(GridControl grid, int row, string caption, string text)
        {
            Type(grid, row, caption, text);
            LeaveRow(grid.Table);
        }

        /// <summary>Presses the key in the control that has the keyboard focus.</summary>
        public static void PressKey(Control form, Keys key)
        {
            // The deepest focused control comes last in the depth-first order.
            Control focused = All(form).LastOrDefault(c => c.Focused) ?? form;
            Message m = Message.Create(focused.Handle, 0x100, (IntPtr)key, IntPtr.Zero); // WM_KEYDOWN
            // PreProcessMessage gets the first chance at the key; only a key it does not handle
            // reaches the control's window procedure.
            if (!focused.PreProcessMessage(ref m))
                WndProc(focused, m);
        }

        public static void ClickHeader(GridControl grid, string caption) => Click(grid, -1, caption);

        public static void ClickButtonCell(GridControl grid, int row, string caption) => Click(grid, row, caption);

        public static void ClickRowHeader(GridControl grid, int row) => Click(grid, row, null);

        public static void ClickRibbonItem(Control form, string caption)
        {
            var tabs = All(form).OfType<RibbonControl>().Where(r => r.Visible).SelectMany(All).OfType<TabPage>();
            TabPage page = tabs.First(p => All(p).Any(b => b is Button && b.Text == caption));
            ((TabControl)page.Parent).SelectedTab = page;
            All(page).OfType<Button>().First(b => b.Text == caption).PerformClick();
            Application.DoEvents();   // what the click queued runs, as in the message loop
        }

        private static void Type(GridControl grid, int row, string caption, string text)
        {
            DataGridView t = grid.Table;
            t.Focus();
            t.CurrentCell = t[Column(t, caption), row];
            // BeginEdit(true) selects the cell's text so that the typed text replaces it.
            t.BeginEdit(true);
            // A drop-down takes the item equal to the text, so the text must match one of its
            // items; any other editor takes the text itself.
            if (t.EditingControl is ComboBox combo)
                combo.SelectedItem = text;
            else
                t.EditingControl.Text = text;
            t.EndEdit();
        }

        private static void LeaveRow(DataGridView t)
        {
            // Moves to the next row, or to the previous one when on the last row. With a single
            // row there is nowhere to go, and the row stays current.
            int row = t.CurrentCell.RowIndex, other = row + 1 < t.RowCount ? row + 1 : row - 1;
            if (other >= 0)
                t.CurrentCell = t[t.CurrentCell.ColumnIndex, other];
        }

        private static int Column(DataGridView t, string caption) =>
            t.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == caption).Index;

        private static void Click(GridControl grid, int row, string caption)
        {
            DataGridView t = grid.Table;
            // Column index -1 targets the row header and row -1 the column header, so one method
            // serves all three kinds of click.
            System.Drawing.Rectangle cell = t.GetCellDisplayRectangle(caption == null ? -1 : Column(t, caption), row, false);
            // The point is the cell's centre, packed with y in the high 16 bits and x in the low
            // ones. For a cell at (40, 20) sized 100 by 22, that gives y 31 and x 90.
            IntPtr at = (IntPtr)((cell.Y + cell.Height / 2) << 16 | (cell.X + cell.Width / 2));
            // wParam 1 marks the left button as held during the press.
            WndProc(t, Message.Create(t.Handle, 0x201, (IntPtr)1, at)); // button down, up
            WndProc(t, Message.Create(t.Handle, 0x202, IntPtr.Zero, at));
        }

        private static void WndProc(Control control, Message m) =>
            typeof(Control).GetMethod("WndProc", Hidden).Invoke(control, new object[] { m });

        /// <summary>
        /// Yields each child before that child's own children, recursively, so a form's whole tree
        /// is searched in order.
        /// </summary>
        public static IEnumerable<Control> All(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
    }
}
