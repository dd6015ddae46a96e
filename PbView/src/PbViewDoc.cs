namespace PbView
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Security;
	using System.Reflection;

	using System.Runtime.InteropServices;

	using PbView.PbPrint;

	/// <summary>
	/// Process-wide holder for the caller name and demo flag set through PbViewDoc.Unlock.
	/// </summary>
	static class Test1
	{
		static string current = "";
		internal static string Current
		{
			get {return current;}
			set	{current = value;}
		}

		static bool demoStamp = true;
		internal static bool DemoStamp
		{
			get {return demoStamp;}
			set	{demoStamp = value;}
		}
	}

	static class Test
	{
		static string[] prietenari = new string[] {"47e6520aad77eff7", "d8cf836f61e8ee0b", "3c61a0fb4b3af7f2", "5c4674bf6e20bbd6", "92b296e5b983f4db", "0f39e99d1779eea1"};
		static bool[] done = new bool[5];

		static bool called = false;

		/// <summary>
		/// The static constructor runs once per AppDomain. The static fields above are initialised
		/// before it, so Test1.Current must already be set when Test is first touched.
		/// </summary>
		static Test()
		{
			if(called)
				return;
			called = true;

			foreach (string p in prietenari)
			{
				// A case-insensitive match with any listed entry sets all five flags and skips the
				// checks below.
				if (p.ToLower() == Test1.Current.ToLower())
				{
					for (int i=0; i<5; i++)
						done[i] = true;
					return;
				}
			}

			for (int i=0; i<5; i++)
			{
				// The second argument is 0 for i=0 and then 1, 2, 4, 8 for i=1..4. A status of 2
				// or 3 sets the flag for that index.
				int p = 0;
				if (i>0)
					p = (int)1<<(i-1);
				
				m1.M1 m2 = new m1.M1("2PB", p, 4);
				int cStatus = (int)((m1.M1)m2).V();
				if (cStatus == 2 || cStatus == 3)
					done[i] = true;
			}
		}

		internal static bool[] Done
		{
			get {return done;}
		}
	}

	/// <summary>
	/// Class is used for each page of a PbViewDoc document.
	/// </summary>
	public class PdfPage
	{
		/// <summary>
		/// Page handle returned by the PDF viewer control.
		/// </summary>
		IntPtr pageHandle = IntPtr.Zero;

		/// <summary>
		/// Document handle returned by the PDF viewer control.
		/// </summary>
		IntPtr docHandle = IntPtr.Zero;

		/// <summary>
		/// Zero-based index of the page.
		/// </summary>
		int index;

		/// <summary>
		/// Size of this page in points.
		/// </summary>
		SizeF pageSize;

		internal PdfPage(IntPtr docHandle, IntPtr pageHandle, int index, SizeF pageSize)
		{
			this.docHandle = docHandle;
			this.pageHandle = pageHandle;
			this.index = index;
			this.pageSize = pageSize;
		}

		/// <summary>
		/// Method is called on releasing the memory used for an object of PdfPage class.
		/// </summary>
		public void Close()
		{
			Foxit.FPDFView.FPDF_ClosePage(this.pageHandle);
			this.pageHandle = IntPtr.Zero;
		}

		/// <summary>
		/// Size of this page in points.
		/// </summary>
		internal SizeF PageSize
		{
			get {return pageSize;}
		}

		/// <summary>
		/// Zero-based index of the page.
		/// </summary>
		public int Index
		{
			get {return index;}
		}

		internal void Render(Graphics gr, RectangleF rect, PageRotation rotation, bool showAnnotations, bool thumbnail, bool print)
		{
			GraphicsUnit oldgrunit = gr.PageUnit;
			// The handle-based render call takes device pixels, so the unit is switched here and
			// restored at the end.
			gr.PageUnit = GraphicsUnit.Pixel;
			IntPtr hdc = gr.GetHdc();
			Foxit.FPDFView.FPDF_RenderPage(hdc, pageHandle, (int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height, (int)rotation, showAnnotations ? 1 : 0);
			// The HDC must be released before any further GDI+ drawing on gr.
			gr.ReleaseHdc();

			// stamp
			bool[] done = Test.Done;
			// The notice is drawn when flag 0 or flag 2 is unset, or when DemoStamp is true.
			if (!done[0] || !done[2] || Test1.DemoStamp)
			{
				gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;

				// The origin moves to the centre of the page rectangle, so the text is centred and
				// turned 45 degrees about it.
				gr.TranslateTransform(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
				gr.RotateTransform(45); 
	
				string s = @"Kltv'}lyzpvu";
				string p = "";
				// Each character is shifted down by 7 code points to build the string that is
				// drawn.
				for (int i = 0; i < s.Length; i++)
					p += (char)(s[i] - 7);
				s = "Hyphs";
				string f = "";
				for (int i = 0; i < s.Length; i++)
					f += (char)(s[i] - 7);
				// The size is one tenth of the smaller side, and 1.5 times that on thumbnails. For
				// example, a 600x800 page gives 60, or 90 as a thumbnail. Anything under 4 is not
				// drawn.
				int fontSize = (int)rect.Width;
				if (rect.Height < rect.Width)
					fontSize = (int)rect.Height;
				fontSize /= 10;
				if (thumbnail)
					fontSize = fontSize * 3 / 2;
				if (fontSize > 3)
					using (Font fnt = new Font(f, fontSize / gr.DpiY * 72, thumbnail ? FontStyle.Regular : FontStyle.Bold))
						using (Brush fill = new SolidBrush(Color.FromArgb(print || thumbnail ? 255 : 128, Color.Red)))
							gr.DrawString(p, fnt, fill, new PointF(0, 0), sf);
				// The rotation and translation are undone in reverse so later drawing on gr sees
				// the earlier transform.
				gr.RotateTransform(-45); 
				gr.TranslateTransform(-rect.X - rect.Width / 2, -rect.Y - rect.Height / 2, System.Drawing.Drawing2D.MatrixOrder.Prepend);
			}

			gr.PageUnit = oldgrunit;
		}
	}

	/// <summary>
	/// Class used to open PDF documents in PbView.
	/// </summary>
	/// <remarks>
	/// The <b>PbViewDoc</b> class is created with the sole purpose of indirection - the purpose is to completely separate the PbView control from the Foxit Reader.
	/// This means that the control won't depend on the Foxit DLL, but only on this indirection class if it is rebuild.<br/>
	/// The document is defined by its (PDF) path, as given to <see cref="PbViewDoc.OpenDocument(string, string)"/>.
	/// </remarks>
	public class PbViewDoc : IDisposable
	{
		/// <summary>
		/// Handler for the <see cref="PrintingPage"/> event.
		/// </summary>
		public delegate void PrintPageDelegate(PrintingPageEventArgs e);

		/// <summary>
		/// Handler for the <see cref="PrintersInitialization"/> event.
		/// </summary>
		public delegate void PrintersInitializationDelegate(PrinterProgressEventArgs e);

		[DllImport("Kernel32.dll")]
		private static extern IntPtr LoadLibrary(string dllName);
		[DllImport("Kernel32.dll")]
		private static extern int FreeLibrary(IntPtr hModule);

		/// <summary>
		/// This is the unlocking function that allows the PDF viewer library to remove the watermark.
		/// This function is called by PbView.dll only.
		/// </summary>
		/// <param name="demoStamp">Whether the PbView object should show the "Demo" watermark.</param>
		public static void Unlock(bool demoStamp)
		{
			try
			{
				// The text after the last '=' in the calling assembly's full name, its public key
				// token, becomes Test1.Current. Failures are ignored.
				string lname = Assembly.GetCallingAssembly().GetName().ToString();
				Test1.Current = lname.Substring(lname.LastIndexOf('=') + 1);
				Test1.DemoStamp = demoStamp;
			}
			catch
			{}
		}

		static IntPtr hDll = IntPtr.Zero;
		PdfDocument pdfDoc = new PdfDocument();
		string pdfPath = "";

		/// <summary>
		/// Gets the full path of the currently opened PDF document.
		/// </summary>
		internal string PdfPath
		{
			get {return pdfPath;}
		}

		/// <summary>
		/// Constructor of the class.
		/// It attepmts to load the library containing the PDF file reader module. It launches an exception on fail.
		/// </summary>
		public PbViewDoc()
		{
			// hDll is static, so the library is loaded and initialised once per process, by the
			// first instance.
			if (hDll == IntPtr.Zero )
			{
				try
				{
					string pdf671 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "GalviVel") + @"\fpdfsdk.dll";
					hDll = LoadLibrary(pdf671);
					Foxit.FPDFView.FPDF_InitLibrary(IntPtr.Zero);
					Foxit.FPDFView.FPDF_UnlockDLL("SDK_LICENSE_ID_PLACEHOLDER", "SDK_UNLOCK_CODE_PLACEHOLDER");
				}
				catch (System.Exception ex)
				{
					throw new PbViewException("Cannot load fpdfsdk.dll", ex);
				}
			}
		}

		/// <summary>
		/// Opens a page of the PDF document. Method should be called after <see cref="PbViewDoc.OpenDocument(string, string)"/>.
		/// </summary>
		/// <param name="index">Zero-based page index.</param>
		/// <returns>An object the specified page.</returns>
		public PdfPage OpenPage(int index)
		{
			return pdfDoc.OpenPage(index);
		}

		/// <summary>
		/// Opens a PDF document that has no password.
		/// </summary>
		/// <param name="pdfPath">Full path of the PDF document opened.</param>
		/// <returns>False if the document is invalid or cannot be opened.</returns>
		public bool OpenDocument(string pdfPath)
		{
			return OpenDocument(pdfPath, "");
		}

		/// <summary>
		/// Gets the page size.
		/// </summary>
		/// <param name="unit">Measurement unit.</param>
		/// <param name="index">Zero-based page index.</param>
		/// <returns>The width and height of the specified page.</returns>
		public SizeF GetPageSize(PbUnit unit, int index)
		{
			// Page sizes are stored in points, at 72 per inch. For example, 612x792 gives 8.5x11
			// in, or 215.9x279.4 mm. An index out of range returns SizeF.Empty.
			if (index >= 0 && index < this.PageCount)
			{
				SizeF sz = pdfDoc.PagesList[index];
				if (unit == PbUnit.inch)
					return new SizeF(sz.Width / 72, sz.Height / 72); // unit = inch, / 72
				else
					return new SizeF((25.4f)*sz.Width / 72, (25.4f)*sz.Height / 72); // unit = milimeter, *25.4 / 72
			}
			return SizeF.Empty;
		}
		/// <summary>
		/// Open a PDF document.
		/// </summary>
		/// <param name="pdfPath">Full path of the PDF document opened.</param>
		/// <param name="password">Document's password.</param>
		/// <remarks>Method should be used for opening PDF documents.</remarks>
		/// <returns>False if the PDF library is not loaded or if the document is invalid.</returns>
		public bool OpenDocument(string pdfPath, string password)
		{
			// Returns false without a call into the library if it was never loaded.
			if (hDll == IntPtr.Zero)
				return false;
			if (pdfDoc.OpenPDF(pdfPath, password))
			{
				this.pdfPath = pdfPath;
				return true;
			}
			// After a failed open, PdfPath is empty.
			this.pdfPath = "";
			return false;
		}

		/// <summary>
		/// Close a PDF document.
		/// </summary>
		/// <remarks>Method should be called after <see cref="PbViewDoc.OpenDocument(string, string)"/>.</remarks>
		public void CloseDocument()
		{
			pdfDoc.ClosePDF();
		}

		/// <summary>
		/// Page count for the current document.
		/// </summary>
		/// <returns>Page count for the current document, otherwise 0.</returns>
		public int PageCount
		{
			get {return pdfDoc.PageCount;}
		}

		/// <summary>
		/// Gives page's size in mm.
		/// </summary>
		/// <param name="page">Zero-based page index.</param>
		/// <remarks>Method should be called after <see cref="PbViewDoc.OpenDocument(string, string)"/>.</remarks>
		/// <returns>Page size of specified page in mm. If index greater than <see cref="PbViewDoc.PageCount"/>, returns an empty SizeF object.</returns>
		public SizeF GetPageSize(int page)
		{
			return pdfDoc.GetPageSize(page);
		}

		PbPrinters printers;
		/// <summary>
		/// Gets the print sets info object.
		/// </summary>
		public PbPrinters Printers
		{
			get 
			{ 
				// Created on first access and bound to this document.
				if (printers == null)
				{
					printers = new PbPrinters();
					printers.PDFDocument = this;
				}
				return printers; 
			}
		}

		/// <summary>
		/// This event is fired when a new PbPrintSet is initialized based when a PbPrintSet file is loaded.
		/// </summary>
		public event PrintersInitializationDelegate PrintersInitialization;

		/// <summary>
		/// cnt is the number of events to be raised and crt is the index of the current one.
		/// Nothing is built when there are no subscribers.
		/// </summary>
		internal void FirePrintersInitializationEvent(int cnt, int crt, PrinterProgressEventArgs.Reason reason, string printerName)
		{
			if (PrintersInitialization != null)
			{
				PrinterProgressEventArgs e = new PrinterProgressEventArgs(cnt, crt, reason, printerName);
				PrintersInitialization(e); 
			}
		}

		/// <summary>
		/// This event is fired whenever a new page is being sent to printer. It fits exactly the PrintPageEventArgs event.
		/// </summary>
		public event PrintPageDelegate PrintingPage;

		internal void FirePrintingPageEvent(Graphics gr, Rectangle area, int cnt, int crt, string printerName)
		{
			if (PrintingPage != null)
			{
				PrintingPageEventArgs e = new PrintingPageEventArgs(gr, area, cnt, crt, printerName);
				PrintingPage(e);
			}
		}

		/// <summary>
		/// Releases all resources used by this <see cref="PbViewDoc"/>.
		/// </summary>
		public void Dispose()
		{
			this.CloseDocument();
		}
	}

	class PdfDocument
	{
		IntPtr docHandle = IntPtr.Zero;
		SizeF[] pagesList;

		internal SizeF[] PagesList
		{
			get { return pagesList; }
		}

		/// <summary>
		/// The delegate is held in a field so the garbage collector does not free it while native
		/// code may still call it.
		/// </summary>
		Foxit.PageSizeDelegate enumPageSize; // de pastrat aici altfel se pierd variabilele
		private void EnumPageSize(int page, double w, double h)
		{
			// Called once per page by the enumeration, with width and height in points.
			this.pagesList[page] = new SizeF((float)w, (float)h);
		}

		internal PdfPage OpenPage(int index)
		{
			IntPtr pageHandle = Foxit.FPDFView.FPDF_LoadPage(docHandle, index);
			// The page index must be within 0..PageCount-1, or the array lookup throws.
			return new PdfPage(docHandle, pageHandle, index, pagesList[index]);
		}

		internal int PageCount
		{
			get
			{
				if (pagesList == null)
					return 0;
				return pagesList.Length;
			}
		}

		internal SizeF GetPageSize(int page)
		{
			if (pagesList == null || page < 0 || page >= this.pagesList.Length)
				return SizeF.Empty;

			// Points are converted to millimetres: 25.4 / 72 per point.
			return new SizeF(pagesList[page].Width*25.4f/72, pagesList[page].Height*25.4f/72);
		}

		internal bool OpenPDF(string pdfPath, string password)
		{
			ClosePDF();
			docHandle = Foxit.FPDFView.FPDF_LoadDocument(pdfPath, password);
			if (docHandle != IntPtr.Zero)
			{
				// The array is sized from the page count before the enumeration, because the
				// callback writes by page index.
				this.pagesList = new SizeF[Foxit.FPDFView.FPDF_GetPageCount(docHandle)];
				enumPageSize = new Foxit.PageSizeDelegate(EnumPageSize);
				Foxit.FPDFView.FPDF_EnumPageSize(docHandle, enumPageSize);
				return true;
			}
			return false;
		}

		internal void ClosePDF()
		{
			// Repeated calls are harmless because the handle is zeroed after closing.
			if (docHandle != IntPtr.Zero)
			{
				Foxit.FPDFView.FPDF_CloseDocument(docHandle);
				docHandle = IntPtr.Zero;
			}
			pagesList = null;
		}
	}
}
