using System.Drawing;
using System.Windows.Forms;

namespace peldeNex.Controls
{
    /// <summary>
    /// A flat key for the on-screen keyboard. It can never take the focus, so a click leaves the
    /// focus in the box that the keys type into.
    /// </summary>
    public class FlatButton : Button
    {
        public FlatButton()
        {
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            FlatStyle = FlatStyle.Flat;
        }

        /// <summary>
        /// The colour of the key's frame; Color.Empty keeps the default frame.
        /// </summary>
        public Color BorderColor
        {
            get { return FlatAppearance.BorderColor; }
            set { FlatAppearance.BorderColor = value; }
        }

        /// <summary>
        /// True draws the key flat until the mouse moves over it, then raised.
        /// </summary>
        public bool IsPopup
        {
            get { return FlatStyle == FlatStyle.Popup; }
            set { FlatStyle = value ? FlatStyle.Popup : FlatStyle.Flat; }
        }
    }
}
