/*
 * A Panel that fills its parent with a maroon background and holds a CheckState string, which the
 * panel itself only stores.
 */
using System.Windows.Forms;
using System.Drawing;

namespace MeldeTo.ProX.ProXiViewer
{
    class RedGreenPanel : Panel
    {
        private string _state;

        public string CheckState
        {
            get { return _state; }
            set { _state = value; }
        }

        public RedGreenPanel()
        {
            BackColor = Color.Maroon;
            Dock = DockStyle.Fill;
        }
    }
}
