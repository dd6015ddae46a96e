/*
 * Controls one Windows service by its fixed name. GetStatus reads the state directly, while Start
 * and Stop pass the service call to AsyncOp together with a completion callback. The callback
 * treats a null exception as success, shows a balloon on the owning form and refreshes that form's
 * buttons.
 */
using System;
using System.ServiceProcess;
using System.Windows.Forms;
using NETCommon;
using renteBex.UI.Properties;

namespace renteBex.UI {
	/// <summary>
	/// Starts, stops and queries the "renteBexServer" Windows service and reports results as
	/// balloon tips on the owning form.
	/// </summary>
	class SvcController {
		private const string ServiceName = "renteBexServer";
		private MainFormServer form;


		public SvcController(MainFormServer form) {
			this.form = form;
		}

		public SvcStatus GetStatus() {
			using(ServiceController sc = new ServiceController(ServiceName)) {
				// Pending states (StartPending, StopPending, Paused and so on) all map to Unknown.
				switch(sc.Status) {
					case ServiceControllerStatus.Stopped:
						return SvcStatus.Stopped;
					case ServiceControllerStatus.Running:
						return SvcStatus.Started;
					default:
						return SvcStatus.Unknown;
				}
			}
		}

		public void Start() {
			new AsyncOp(
			delegate(Object data) {
				using(ServiceController sc = new ServiceController(ServiceName)) {
					sc.Start();
					// Waits in one-second steps until the service is Running. After a timeout it
					// tries again, unless the service is back at Stopped. That case is thrown as
					// an exception, so the callback reports failure instead of looping forever.
					while(true) {
						try {
							sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(1));
							break;
						} catch(System.ServiceProcess.TimeoutException) {
							if(sc.Status == ServiceControllerStatus.Stopped) {
								throw new InvalidOperationException("Service stopped during startup.");
							}
						}
					}
				}
			},
			delegate(Object data, Exception ex) {
				if(ex == null) {
					form.ShowBallon(Resources.strServiceStarted, ToolTipIcon.Info);
				} else {
					form.ShowBallon(Resources.strFailedToStartService, ToolTipIcon.Error);
				}
				// Buttons are re-enabled on both success and failure.
				form.CallEnableButtons();
			}
			);
		}

		public void Stop() {
			new AsyncOp(
			delegate(Object data) {
				using(ServiceController sc = new ServiceController(ServiceName)) {
					sc.Stop();
					// This wait has no timeout, so the stop finishes only when the service reports
					// Stopped.
					sc.WaitForStatus(ServiceControllerStatus.Stopped);
				}
			},
			delegate(Object data, Exception ex) {
				if(ex == null) {
					form.ShowBallon(Resources.strServiceStopped, ToolTipIcon.Info);
				} else {
					form.ShowBallon(Resources.strFailedToStopService, ToolTipIcon.Error);
				}
				form.CallEnableButtons();
			}
			);
		}
	}
}
