using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TapasApp.UserForms
{
    public partial class SignalsControl : UserControl
    {
        private CanSingleton can = CanSingleton.Instance();
        private TxcpReader txcp = new TxcpReader();

        public SignalsControl()
        {
            InitializeComponent();
            heartBeatTimer.Interval = TxcpReader.kHeartBeatPeriod;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            TextBox box = sender == btnRteFile ? txtRteFile : sender == btnMapFile ? txtMapFile : txtLogFile;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                box.Text = openFileDialog.FileName;
        }

        public void btnLoad_Click(object sender, EventArgs e)
        {
            // A new reader each time: the RTE handler refuses a name it already holds.
            TxcpReader reader = new TxcpReader();
            try
            {
                reader.Initialize(txtRteFile.Text, txtMapFile.Text, txtLogFile.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message);
                return;
            }
            txcp = reader;

            treeSignals.Nodes.Clear();
            foreach (string s in txcp.GetSignalNames())
            {
                // The tree is filled from the top application down.
                string top = s;
                while (txcp.GetParentAppOfSignal(top) != null)
                    top = txcp.GetParentAppOfSignal(top);
                if (!treeSignals.Nodes.ContainsKey(top))
                    AddNode(treeSignals.Nodes, top);
            }
            treeSignals.ExpandAll();
        }

        private void AddNode(TreeNodeCollection nodes, string name)
        {
            TreeNode node = nodes.Add(name, name);
            // Only signal nodes carry a tag; application nodes hold their children.
            if (txcp.GetSignalNames().Contains(name, StringComparer.InvariantCultureIgnoreCase))
                node.Tag = name;
            foreach (string child in txcp.GetChildrenSignalsOfApp(name))
                AddNode(node.Nodes, child);
        }

        private IEnumerable<TreeNode> CheckedSignalNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked && node.Tag != null)
                    yield return node;
                foreach (TreeNode child in CheckedSignalNodes(node.Nodes))
                    yield return child;
            }
        }

        public void btnRead_Click(object sender, EventArgs e)
        {
            if (can.CAN_Connection.vdIsEmpty())
            {
                MessageBox.Show("Error: Connection is not established");
                return;
            }
            List<TreeNode> nodes = CheckedSignalNodes(treeSignals.Nodes).ToList();
            foreach (TreeNode node in nodes)
                txcp.QuerySignalValue((string)node.Tag, false);
            ShowAnswers(nodes);
        }

        // Takes the ECU's answers for the nodes' signals and shows each value in its node.
        private void ShowAnswers(List<TreeNode> nodes)
        {
            List<string> signals = nodes.Select(n => (string)n.Tag).ToList();
            // A signal without an answer keeps NaN.
            float[] values = Enumerable.Repeat(float.NaN, signals.Count).ToArray();
            txcp.ReadSignalValuesList(ref signals, ref values);
            for (int i = 0; i < nodes.Count; i++)
                nodes[i].Text = signals[i] + " = " + (float.IsNaN(values[i]) ? "no answer" : values[i].ToString());
        }

        public void btnWrite_Click(object sender, EventArgs e)
        {
            if (can.CAN_Connection.vdIsEmpty())
            {
                MessageBox.Show("Error: Connection is not established");
                return;
            }
            if (treeSignals.SelectedNode == null || treeSignals.SelectedNode.Tag == null)
            {
                MessageBox.Show("Error: Select a signal");
                return;
            }
            double value;
            if (!double.TryParse(txtValue.Text, out value))
            {
                MessageBox.Show("Error: The value is not a number");
                return;
            }
            txcp.QuerySignalValue((string)treeSignals.SelectedNode.Tag, true, value);
            // The ECU answers a write with the value it now holds; the answer is taken here, so a
            // later read does not match it.
            ShowAnswers(new List<TreeNode> { treeSignals.SelectedNode });
        }

        private void heartBeatTimer_Tick(object sender, EventArgs e)
        {
            // Visible is false while another tab is shown or the window is closed.
            if (Visible && !can.CAN_Connection.vdIsEmpty())
                txcp.SendTxcpHearBeat();
        }
    }
}
