// Stand-in for the outside IP address entry control iptb.IPTextBox (not served by any registry).
// Only the members the Machine Master form uses: a user control (Load, KeyDown, Font, Location, Size,
// TabIndex) whose Text is the dotted address, Focus, and ToolTipText.
using System;
using System.Windows.Forms;

namespace iptb
{
    public class IPTextBox : UserControl
    {
        private readonly TextBox box = new TextBox();
        private readonly ToolTip toolTip = new ToolTip();
        private string toolTipText = "";

        public IPTextBox()
        {
            box.Dock = DockStyle.Fill;
            box.MaxLength = 15;
            box.KeyPress += box_KeyPress;
            box.KeyDown += (s, e) => OnKeyDown(e);
            Controls.Add(box);
            Height = box.Height;
        }

        /// <summary>The address as typed, for example "127.0.0.1"; "" when empty.</summary>
        public override string Text
        {
            get { return box.Text.Trim(); }
            set { box.Text = value ?? ""; }
        }

        public string ToolTipText
        {
            get { return toolTipText; }
            set
            {
                toolTipText = value ?? "";
                toolTip.SetToolTip(box, toolTipText);
            }
        }

        public new bool Focus()
        {
            return box.Focus();
        }

        // Only digits, dots and editing keys reach the box.
        private void box_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.' && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }
    }
}
