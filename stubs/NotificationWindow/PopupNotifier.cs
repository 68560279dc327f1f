// Stand-in for the outside pop-up notification component NotificationWindow.PopupNotifier (not served
// by any registry). The main window only configures it and never shows it, so it holds just the
// properties its designer sets.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NotificationWindow
{
    public class PopupNotifier : Component
    {
        public Color BodyColor { get; set; }
        public Font ContentFont { get; set; }
        public string ContentText { get; set; }
        public short GradientPower { get; set; }
        public int HeaderHeight { get; set; }
        public Image Image { get; set; }
        public ContextMenuStrip OptionsMenu { get; set; }
        public Size Size { get; set; }
        public Font TitleFont { get; set; }
        public string TitleText { get; set; }
    }
}
