/*
 * Holds the core application and creates the main form that matches Program.IsClient. A client
 * gets a MainFormClient started with StartUp, and a server gets a MainFormServer started with
 * FirstStart.
 */
using renteBex.Core;
using System.Windows.Forms;
using System;

namespace renteBex.UI
{
    class renteBexContext : ApplicationContext
    {
        #region Application
        public Core.Application Application
        {
            get;
            private set;
        }
        #endregion

        #region Form
        public Form Form
        {
            get;
            private set;
        }
        #endregion

        public renteBexContext(Core.Application app)
        {
            Log.Information("renteBexContext() 1");

            Application = app;

            Log.Information("renteBexContext() 2");

            if (Program.IsClient)
            {
                MainFormClient form = new MainFormClient();
                Form = form;
                form.StartUp();
            }
            else
            {
                MainFormServer form = new MainFormServer();
                Form = form;
                form.FirstStart();
            }

            Log.Information("renteBexContext() 3");

            // The form is stored in this class's own property and not in
            // ApplicationContext.MainForm, so closing it is not tied to ending the message loop.
            GC.KeepAlive(Form);

            Log.Information("renteBexContext() 4");
        }
    }
}
