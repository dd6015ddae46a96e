/*
 * Declares P/Invoke entry points into the native fpdfsdk.dll PDF library, grouped into library
 * setup, document and page loading, rendering, bookmarks, actions, destinations and links. Native
 * objects come back as opaque IntPtr handles, which the caller passes into later calls: a document
 * handle feeds page, bookmark and destination lookups, and a page handle feeds size, render and
 * link calls. ClosePage and CloseDocument take those handles back. The enums mirror native integer
 * codes so that returned values can be read as them directly.
 */
using System;
using System.Runtime.InteropServices;

namespace Foxit
{
	/// <summary>
	/// Delegate for receive each page height and width event
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void PageSizeDelegate(int page, double w, double h);

	/// <summary>
	/// This file defines the main application interfaces of FPDF SDK.
	/// </summary>
	public class FPDFView
	{
		[DllImport("fpdfsdk.dll")]
		public static extern void FPDF_InitLibrary(IntPtr hInstance);

		[DllImport("fpdfsdk.dll")]
		public static extern void FPDF_DestroyLibrary();

		[DllImport("fpdfsdk.dll")]
		public static extern void FPDF_UnlockDLL(string license_id, string unlock_code);

		/// <summary>
		/// No CharSet is given, so both strings are marshalled as ANSI by default.
		/// </summary>
		[DllImport("fpdfsdk.dll")]
		public static extern IntPtr FPDF_LoadDocument(string file_path, string password);

		[DllImport("fpdfsdk.dll")]
		public static extern int FPDF_GetPageCount(IntPtr pdf_doc);

		[DllImport("fpdfsdk.dll")]
		public static extern IntPtr FPDF_LoadPage(IntPtr pdf_doc, int page_index);

		[DllImport("fpdfsdk.dll")]
		public static extern double FPDF_GetPageWidth(IntPtr pdf_page);

		[DllImport("fpdfsdk.dll")]
		public static extern double FPDF_GetPageHeight(IntPtr pdf_page);

		/// <summary>
		/// hdc is a Win32 device context handle, such as one from Graphics.GetHdc(). The integer
		/// arguments are passed straight through to the native call.
		/// </summary>
		[DllImport("fpdfsdk.dll")]
		public static extern void FPDF_RenderPage(IntPtr hdc, IntPtr pdf_page, int start_x, int start_y,
			int size_x, int size_y, int rotate, int flags);

		[DllImport("fpdfsdk.dll")]
		public static extern void FPDF_ClosePage(IntPtr pdf_page);

		[DllImport("fpdfsdk.dll")]
		public static extern void FPDF_CloseDocument(IntPtr pdf_doc);

		#region Bookmark operations

		/// <summary>
		/// Members take the default values 0 to 3 in declaration order, and the native return is
		/// read as this enum, so reordering them changes how results are read.
		/// </summary>
		public enum fontStyles
		{
			fontStyleNormal,
			fontStyleItalic,
			fontStyleBold,
			fontStyleItalicBold,
		}

		[DllImport("fpdfsdk.dll")]
		public static extern IntPtr FPDFBookmark_GetFirstChild(IntPtr pdf_doc, IntPtr pdf_bookmark);

		[DllImport("fpdfsdk.dll")]
		public static extern IntPtr FPDFBookmark_GetNextSibling(IntPtr pdf_doc, IntPtr pdf_bookmark);

		[DllImport("fpdfsdk.dll")]
		public static extern IntPtr FPDFBookmark_Find(IntPtr pdf_doc, string title);

		[DllImport("fpdfsdk.dll")]
		public static extern int FPDFBookmark_GetColorRef(IntPtr pdf_bookmark);

		[DllImport("fpdfsdk.dll")]
		public static extern fontStyles FPDFBookmark_GetFontStyle(IntPtr pdf_bookmark);

		/// <summary>
		/// A byte[] is blittable and is pinned during the call, so bytes the native side writes
		/// land in the caller's array. The same buffer-and-length pattern is used by the two
		/// FPDFAction string getters.
		/// </summary>
		[DllImport("fpdfsdk.dll")]
		public static extern int FPDFBookmark_GetTitle(IntPtr pdf_bookmark, byte[] buffer, int buflen);

		[DllImport("fpdfsdk.dll")]
		public static extern IntPtr FPDFBookmark_GetAction(IntPtr pdf_bookmark);

		[DllImport("fpdfsdk.dll")]
		public static extern IntPtr FPDFBookmark_GetDest(IntPtr pdf_doc, IntPtr pdf_bookmark);
		#endregion

		#region API for 'action' in bookmark
		/// <summary>
		/// Values run from 0 for actionUnsupported to 4 for actionLaunch, in declaration order.
		/// </summary>
		public enum actionType
		{
			actionUnsupported,
			actionGoto,
			actionRemoteGoto,
			actionUri,
			actionLaunch,
		}

		[DllImport("fpdfsdk.dll")]
		public static extern actionType FPDFAction_GetType(IntPtr pdf_action);

		[DllImport("fpdfsdk.dll")]
		public static extern int FPDFAction_GetFilePath(IntPtr pdf_action, byte[] buffer, int buflen);

		[DllImport("fpdfsdk.dll")]
		public static extern IntPtr FPDFAction_GetDest(IntPtr pdf_document, IntPtr pdf_action);

		[DllImport("fpdfsdk.dll")]
		public static extern int FPDFAction_GetURIPath(IntPtr pdf_document, IntPtr pdf_action, byte[] buffer, int buflen);

		#endregion

		#region API for 'dest' in bookmark and link

		[DllImport("fpdfsdk.dll")]
		public static extern int FPDFDest_GetPageIndex(IntPtr pdf_document, IntPtr pdf_dest);

		// zoom modes in 'dest'
		public enum zoomMode
		{
			/// <summary>
			/// Numbering starts at 1, so the following members are 2 to 5; for example, zoomFitRect
			/// is 5.
			/// </summary>
			zoomXYZ = 1,
			zoomFitPage,
			zoomFitHorz,
			zoomFitVert,
			zoomFitRect,
		}

		[DllImport("fpdfsdk.dll")]
		public static extern zoomMode FPDFDest_GetZoomMode(IntPtr pdf_dest);

		[DllImport("fpdfsdk.dll")]
		public static extern double FPDFDest_GetZoomParam(IntPtr pdf_dest, int param);

		#endregion

		#region APIs for links in page

		[DllImport("fpdfsdk.dll")]
		public static extern IntPtr FPDFLink_GetLinkAtPoint(IntPtr pdf_page, double x, double y);

		[DllImport("fpdfsdk.dll")]
		public static extern IntPtr FPDFLink_GetDest(IntPtr pdf_document, IntPtr pdf_link);

		[DllImport("fpdfsdk.dll")]
		public static extern IntPtr FPDFLink_GetAction(IntPtr pdf_link);

		#endregion

		[DllImport("fpdfsdk.dll")]
		public static extern IntPtr FPDF_GetPageThumbnail(IntPtr pdf_page);

		/// <summary>
		/// Enumerates width and height of each page
		/// </summary>
		/// <param name="document">Document pointer</param>
		/// <param name="d">Callback</param>
		[DllImport("fpdfsdk.dll")]
		public static extern void FPDF_EnumPageSize(IntPtr document, PageSizeDelegate d);

		/// <summary>
		/// The result is a plain integer code, with no enum mapping defined here.
		/// </summary>
		[DllImport("fpdfsdk.dll")]
		public static extern int FPDF_GetLastError();
	}
}
