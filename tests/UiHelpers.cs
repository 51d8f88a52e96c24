using System;
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>
        /// Runs a call that shows a modal window; once the window is open, inspect runs on it, then the
        /// window is closed and the call returns.
        /// </summary>
        public static void WhileModal(Action open, Action<Form> inspect, Func<Form, bool> ready = null)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            Exception failure = null;
            bool seen = false;
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form window = Application.OpenForms.Cast<Form>().LastOrDefault(f => !before.Contains(f) && f.Visible);
                if (window == null || (ready != null && !ready(window))) return;
                timer.Stop();
                seen = true;
                try { inspect(window); }
                catch (Exception e) { failure = e; }
                if (window.Visible) window.Close();
            };
            timer.Start();
            open();
            timer.Dispose();
            if (!seen) throw new InvalidOperationException("No window was shown.");
            if (failure != null) throw new AggregateException(failure);
        }

        /// <summary>The text of a message box window, whatever field it keeps it in.</summary>
        public static string MessageText(Form box) =>
            string.Join("\n", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box)).Where(t => t != null));

        public static void Click(Form box, string button) =>
            box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == button).PerformClick();

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }
}
