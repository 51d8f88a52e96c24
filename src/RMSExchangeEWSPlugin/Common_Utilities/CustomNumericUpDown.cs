using System;
using System.Windows.Forms;

namespace RMSExchangeEWSPlugin.Common_Utilities
{
    /// <summary>
    /// A NumericUpDown whose up and down buttons raise UpButtonClicked and DownButtonClicked instead
    /// of stepping the value; the handlers step it.
    /// </summary>
    public class CustomNumericUpDown : NumericUpDown
    {
        public event EventHandler UpButtonClicked;
        public event EventHandler DownButtonClicked;

        public override void UpButton()
        {
            if (UpButtonClicked != null) UpButtonClicked(this, EventArgs.Empty);
        }

        public override void DownButton()
        {
            if (DownButtonClicked != null) DownButtonClicked(this, EventArgs.Empty);
        }
    }
}
