using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CALLABEX.RMS.Plugin.Common
{
    public class MessageBoxHelper
    {
        /// <summary>
        /// Centres the next message box on the given form. Call it just before MessageBox.Show: the
        /// first form that opens after this call, while the message box's modal loop runs, is moved to
        /// the centre of the form. Works without Win32 hooks.
        /// </summary>
        public static void PrepToCenterMessageBoxOnForm(Form form)
        {
            var openBefore = new List<Form>();
            foreach (Form open in Application.OpenForms)
            {
                openBefore.Add(open);
            }

            EventHandler onIdle = null;
            onIdle = delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (!openBefore.Contains(open) && open.Visible)
                    {
                        Application.Idle -= onIdle;
                        open.StartPosition = FormStartPosition.Manual;
                        open.Location = new System.Drawing.Point(
                            form.Left + (form.Width - open.Width) / 2,
                            form.Top + (form.Height - open.Height) / 2);
                        return;
                    }
                }
            };
            Application.Idle += onIdle;
        }
    }
}
