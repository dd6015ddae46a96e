using System;
using System.Threading;
using System.Windows.Forms;

namespace renteBex.Tests.NETCommonUI
{
    /// <summary>Runs a test body on its own STA thread, as Windows Forms code expects.</summary>
    static class FormsThread
    {
        public static void Run(Action body)
        {
            Exception error = null;
            Thread t = new Thread(delegate()
            {
                try
                {
                    body();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null)
                throw new Exception("forms thread failed: " + error.Message, error);
        }

        /// <summary>A shown form holding the given controls (disposed by the caller).</summary>
        public static Form Show(params Control[] controls)
        {
            Form form = new Form();
            form.ShowInTaskbar = false;
            int y = 0;
            foreach (Control c in controls)
            {
                c.Top = y;
                y += c.Height + 4;
                form.Controls.Add(c);
            }
            form.Show();
            Application.DoEvents();
            return form;
        }
    }
}
