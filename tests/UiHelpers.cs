using System.Reflection;
using System.Windows.Forms;

namespace CALLABEX.Tests
{
    /// <summary>Shows controls in real forms under Xvfb and reaches their private parts.</summary>
    public static class Ui
    {
        public static Form Show(Control control)
        {
            var form = new Form { Width = 700, Height = 600 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }
}
