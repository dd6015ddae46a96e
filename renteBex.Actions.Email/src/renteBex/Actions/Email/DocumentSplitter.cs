using System;
using System.IO;
using System.Runtime.CompilerServices;
using GdPicture10;

namespace renteBex.Actions.Email
{
	/// <summary>
	/// Loads a document and checks each of its pages. Implements IDisposable.
	/// Based on GdPicture technology.
	/// </summary>
	public class DocumentSplitter : IDisposable
	{
		#region properties
		/// <summary>
		/// The path of the file to open (input)
		/// </summary>
		public string FilePath { get; set; }

		/// <summary>
		/// The search options (input)
		/// </summary>
		public EmailSearchOptions[] SearchOptions { get; set; }

		#endregion

		#region constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public DocumentSplitter()
		{
			// An empty FilePath makes Process throw until a path is assigned.
			FilePath = "";
			SearchOptions = new EmailSearchOptions[] { }; ;
			// Every new instance calls this, but the null check inside means registration happens
			// only once per process.
			InitLicense();
		}

		#region Synchronize
		/// <summary>
		/// Initializes the license.  Called only one time per executable instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void InitLicense()
		{
			try
			{
				// The Synchronized attribute locks on the type, so concurrent first calls cannot
				// create two managers.
				if (lm != null) return;
				lm = new LicenseManager();
				lm.RegisterKEY("GDPICTURE-LICENSE-KEY-1");
				lm.RegisterKEY("GDPICTURE-LICENSE-KEY-2");
				lm.RegisterKEY("GDPICTURE-LICENSE-KEY-3");
				
			}
			catch { }
		}
		#endregion
		#endregion

		#region dispose
		/// <summary>
		/// Executes tasks for releasing and resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Loads the input pdf document and selects each of its pages.
		/// Throws if the document or one of its pages cannot be read.
		/// </summary>
		public void Process()
		{
			try
			{
				if (string.IsNullOrEmpty(FilePath))
					throw new InvalidOperationException("The FilePath property should not be empty.");
				if (!File.Exists(FilePath))
					throw new InvalidOperationException("The file identified by the FilePath does not exist.");
				if (SearchOptions == null)
					throw new InvalidOperationException("The SearchOptions property should be set.");

				GdPicturePDF pdf = new GdPicturePDF();
				GdPictureStatus status = pdf.LoadFromFile(FilePath, false);
				if (status != GdPictureStatus.OK)
				{
					throw new Exception("Failed to load the file:'" +FilePath+ "'");
				}

				try
				{
					//obtain document information
					int totalPages = pdf.GetPageCount();
					// GdPicture page numbers start at 1, so the loop runs from 1 to totalPages
					// inclusive; a document with zero pages does no checks.
					for (int i = 1; i <= totalPages; i++)
					{
						pdf.SelectPage(i);
						// SelectPage reports failure through GetStat, which is read right after
						// each call.
						if (pdf.GetStat() != GdPictureStatus.OK)
						{
							throw new Exception("Failed to select the page no." + i.ToString());
						}
					}
				}
				finally
				{
					//clean up
					pdf.CloseDocument();
				}

				// Forces GdPicture's native buffers to be released after CloseDocument, not left
				// for a later collection.
				System.GC.Collect();
				System.GC.WaitForPendingFinalizers();
			}
			catch (Exception ex)
			{
				// Rethrowing with throw ex resets the stack trace to this point.
				throw ex;
			}
		}
		#endregion

		#region private
		private static LicenseManager lm;
		#endregion
	}
}
