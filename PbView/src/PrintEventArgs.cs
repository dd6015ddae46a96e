namespace PbView
{
	using System;
	using System.Drawing;

	/// <summary>
	/// PrintingPageEventArgs class contains the information on the current print event.
	/// </summary>
	/// <remarks>Use it to customize and place text out of the margins.</remarks>
	public class PrintingPageEventArgs : EventArgs
	{
		int count;
		int crt;
		Graphics graphics;
		Rectangle area;
		string printerName = "";

		/// <summary>
		/// Constructor of class.
		/// </summary>
		/// <param name="graphics">Graphics is the current <see cref="Graphics"/> object used by the PbView control.</param>
		/// <param name="area">Clip region for the print area.</param>
		/// <param name="count">Number of events that are to be raised.</param>
		/// <param name="crt">Index of the current event.</param>
		/// <param name="printerName">Printer name.</param>
		public PrintingPageEventArgs(Graphics graphics, Rectangle area, int count, int crt, string printerName)
		{
			// count is the total number of events for the job and crt is the index of this one.
			this.count = count;
			this.crt = crt;
			this.printerName = printerName;

			this.graphics = graphics;
			this.area = area;
		}

		/// <summary>
		/// Total number of events that are to be raised.
		/// </summary>
		public int Count
		{
			get { return count; }
		}

		/// <summary>
		/// Index of the current event.
		/// </summary>
		public int Crt
		{
			get { return crt; }
		}

		/// <summary>
		/// Printer name.
		/// </summary>
		public string PrinterName
		{
			get { return printerName; }
		}

		/// <summary>
		/// Contains the Graphics object used by the control.
		/// </summary>
		public Graphics PageGraphics
		{
			get { return graphics; }
		}

		/// <summary>
		/// Clip region for the print area.
		/// </summary>
		public Rectangle PageArea
		{
			get { return area; }
		}
	}

	/// <summary>
	/// Class specific to printers initialization raising progress information.
	/// </summary>
	public class PrinterProgressEventArgs : EventArgs
	{
		/// <summary>
		/// Represents the possible reasons for raising this event.
		/// </summary>
		public enum Reason
		{
			/// <summary>No reason.</summary>
			none,
			/// <summary>Printing current document.</summary>
			printingDocument
		};

		int count;
		int crt;
		Reason reason;
		string printerName = "";

		/// <summary>
		/// Constructor of class.
		/// </summary>
		/// <param name="count">Number of events that are to be raised.</param>
		/// <param name="crt">Index of the current event.</param>
		/// <param name="reason">Reason of event raise.</param>
		/// <param name="printerName">Printer name.</param>
		public PrinterProgressEventArgs(int count, int crt, Reason reason, string printerName)
		{
			// count is the total number of events and crt is the index of this one.
			this.count = count;
			this.crt = crt;
			this.reason = reason;
			this.printerName = printerName;
		}

		/// <summary>
		/// Total number of events that are to be raised.
		/// </summary>
		public int Count
		{
			get { return count; }
		}

		/// <summary>
		/// Index of the current event.
		/// </summary>
		public int Crt
		{
			get { return crt; }
		}

		/// <summary>
		/// Reason of event raise.
		/// </summary>
		public Reason EventReason
		{
			get { return reason; }
		}

		/// <summary>
		/// Printer name.
		/// </summary>
		public string PrinterName
		{
			get { return printerName; }
		}
	}
}
