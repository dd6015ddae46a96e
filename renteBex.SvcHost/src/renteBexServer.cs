/*
 * Runs the application as a Windows service: on start it marks the process as a service,
 * reinitializes the application, copies logging switches from its configuration, starts the batch
 * processor and registers the server; on stop it stops the batch processor and unregisters.
 * Setting the service flag, registering and both stop steps swallow any exception.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;

namespace renteBex.SvcHost
{
    /// <summary>
    /// Windows service host; the start and stop steps each run in their own try block. A failure to
    /// initialize or to start batch processing is logged and fails the start.
    /// </summary>
    public class renteBexServer : ServiceBase
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            CanShutdown = true;
            ServiceName = "renteBexServer";
        }

        #region Component Designer generated code

        private IContainer components = null;

        #endregion

        #region Constructer
        public renteBexServer()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Service Start / Stop

        protected override void OnStart(string[] args)
        {
            try
            {
                renteBex.Core.Application.IsService = true;
            }
            catch { }
            try
            {
                renteBex.Core.Application.Reinitialize();
                // Error and warning logging share the ErrorLog switch and information logging
                // follows Debug; these reads come after Reinitialize, so they see the
                // configuration of the Current it leaves.
                Log.LogErrors = Log.LogWarnings = renteBex.Core.Application.Current.Config.ErrorLog;
                Log.LogInformation = renteBex.Core.Application.Current.Config.Debug;
            }
            catch (Exception ex)
            {
                Log.Error("Service start: {0}", ex.Message);
                throw;
            }
            try
            {
                renteBex.Core.Application.Current.BatchProcessor.Start();
            }
            catch (Exception ex)
            {
                Log.Error("Service start: {0}", ex.Message);
                throw;
            }
            try
            {
                // Runs only once the batch processor has started; a failure here is ignored, so
                // the service still reports as started.
                renteBex.Core.Application.Current.RegisterServer();
            }
            catch { }
        }

        protected override void OnStop()
        {
            // يوقف خدمة معالج ملفات الإيبر
            try
            {
                renteBex.Core.Application.Current.BatchProcessor.Stop(5000);
            }
            catch { }

            // Its own try block means unregistration still runs when stopping the batch processor
            // throws.
            try
            {
                renteBex.Core.Application.Current.UnregisterServer();
            }
            catch { }
        }
        #endregion
    }
}
