/*
 * Applies a stationery PDF to a document PDF in place, as a pluggable action that is configured
 * through XML and a selection control. Run picks the stationery: the configured one, one found by
 * form name, or one chosen by template matching, which may also split the document into parts. It
 * then swaps that stationery into the Stationery property for the duration of the work, because
 * RealAddStationery reads that property. RealAddStationery compares first-page sizes to choose
 * between two paths. OverlayWith lays the stationery onto the whole document, while
 * DifferentOverlay works page by page with the roles reversed. Results are written to a temp file
 * that is then copied over the input.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using renteBex.Actions;

using NETCommon;
using NETCommon.DataAccessLayer;
using NETCommon.Shell;
using PDFmdx;
using renteBex.SplitByText;
using ExtractVars;

using PdfNET;

namespace renteBex.Actions.Stationery
{
	using Properties;

	/// <summary>
	/// Action plug-in whose settings live in the Stationery object, DisabledOptions and the full
	/// selection control; ReadFromXml and WriteToXml keep the control and these settings in step.
	/// </summary>
	[Action]
	public class StationeryAction: IAction, IDisposable
	{
		#region Construction & Initialization

		/// <summary>
		/// Creates a default stationery and the selection control up front, since ReadFromXml,
		/// WriteToXml and DisableClientFeatures all call into the control without null checks.
		/// </summary>
		public StationeryAction()
		{			
			Stationery = new Stationery();		
			Enabled = true;
			DisplayName = Resources.strDisplayName;

			full = new StationerySelectionControl();

			DisabledOptions = new DisabledOptions();
		}

		#endregion
	
        /// <summary>
        /// Short label for the chosen form: FormName alone, or FormName and Subtype joined by a
        /// slash when a subtype is set, e.g. form Invoice with subtype Copy gives Invoice/Copy.
        /// </summary>
        public string RelevantInfo
        {
            get
            {
                string relInfo = FormName;
                if(!String.IsNullOrEmpty(Subtype))
                    relInfo += "/"+Subtype;
                return relInfo;
            }
        }	
		#region IAction Members

		public bool Enabled
		{
			get;
			set;
		}

		/// <summary>
		/// Builds a new Guid on each call, but always from the same fixed text, so the value never
		/// changes.
		/// </summary>
		public Guid Guid
		{
			get
			{
				return (new Guid( "{0E1364D3-33CB-4d1c-BB4F-D4B1EAE39DDA}" ));
			}
		}

		public string Name
		{
			get
			{
				return "Stationery";
			}
		}

		public string Description
		{
			get
			{
				return Resources.strDescr;
			}
		}

		/// <summary>
		/// This action offers only the full UI; asking for the reduced one throws.
		/// </summary>
		public Control ReducedUI
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public Control FullUI
		{
			get
			{
				return full;
			}
		}

		public void Init()
		{
		}

		/// <summary>
		/// Entry point for each file. Batch runs that carry an action definition first load their
		/// settings from XML; other runs use the settings already on the instance. A form name
		/// equal to the custom resource name applies the instance's own Stationery; any other name
		/// is looked up in context.Stationeries and may be replaced by template matching. Any
		/// failure is logged and rethrown.
		/// </summary>
		public void Run(string filePath, ActionContext context)
		{
			try
			{
				renteBexLogEntry lge = new renteBexLogEntry();
				lge.FilePath = filePath;
				lge.Format = "RunStationery";
				Log.Information(lge);

                // Clears the process-wide auto-selected form name so a value from an earlier run
                // is not seen; it is set again only when template matching picks a known
                // stationery.
                AppDomain.CurrentDomain.SetData("AutoSelectStat", null);
                if (context.IsBatch && !String.IsNullOrEmpty(context.ActionDefinition))
                {
                    // An action definition that yields no element is an error rather than a fall
                    // back to the current settings.
                    XmlElement el = context.CreateActionDefinitionElement();
                    if (el == null)
                        throw new ActionException(Resources.strErrActionDefinition);

                    // Overwrites Enabled, DisplayName and the existing Stationery object from the
                    // XML, so the FormName checked next is the one from the definition.
                    ReadFromXml(el);

                    // The custom check ignores case. This batch path applies the custom stationery
                    // without the file check done in the non-batch path, so a missing file only
                    // shows up later as a page-size error.
                    if (FormName.ToLower() == Resources.strCustom.ToLower())
                    {
                        AddStationery(filePath, context);
                        return;
                    }

                    Stationery stationery = context.Stationeries.FindByName(FormName);
                    if (stationery == null)
                        throw new Exception(Resources.strUnknownForm);

                    // In batch mode matching can only replace the named stationery; a null result
                    // or an unknown layout name leaves the named one in place.
                    if (renteBex.Core.Application.Current.Config.AutoSelectStationery)
                    {
                        List<string> lstFormNames = new List<string>();
                        foreach (Stationery stat in context.Stationeries)
                            lstFormNames.Add(stat.FormName);
                        PDFmdx.MatchingResult res = RalveLia.MdxControl.GetMatchingTemplate(renteBex.Core.Application.Current.Config.GetSolvedStationeryFolder(), filePath, lstFormNames.ToArray());
                        if (res != null)
                        {
                            Stationery newStat = context.Stationeries.FindByIdOrName(res.LayoutName);
                            if (newStat != null)
                            {
                                stationery = newStat;
                                AppDomain.CurrentDomain.SetData("AutoSelectStat", stationery.FormName);
                            }
                            else
                                AppDomain.CurrentDomain.SetData("AutoSelectStat", null);
                        }
                    }

                    // Checks the file before the swap so a missing stationery file reports its
                    // path instead of a page-size error.
                    string stFile = stationery.GetFilePath();
                    if (!FileName.SafeFileExists(stFile))
                        throw new Exception(Resources.strErrLoadStatFile + ": " + stFile);

                    // RealAddStationery reads the Stationery property, so the chosen stationery is
                    // swapped in and the configured one restored in finally, even when adding
                    // fails.
                    Stationery tempStat = Stationery;
                    try
                    {
                        Stationery = stationery;
                        AddStationery(filePath, context);
                    }
                    finally
                    {
                        Stationery = tempStat;
                    }
                    return;
                }

                Stationery st = null;
				// Non-batch custom path: the instance's own stationery is used as it is, after
				// checking that its file exists.
				if (FormName.ToLower() == Resources.strCustom.ToLower())
				{
					string stFile = this.Stationery.GetFilePath();
					if (!FileName.SafeFileExists(stFile))
						throw new Exception(Resources.strErrLoadStatFile + ": " + stFile);
					AddStationery(filePath, context);
				}
				else
				{
					// The named form must exist in the context even if template matching later
					// replaces it.
					st = context.Stationeries.FindByName(FormName);
					if (st == null)
						throw new Exception(Resources.strUnknownForm);

					List<string> lstFormNames = new List<string>();
					foreach (Stationery stat in context.Stationeries)
						lstFormNames.Add(stat.FormName);

					// Matching runs on every non-custom, non-batch run, not only with
					// auto-selection, because its extracted values are published as variables
					// below.
					PDFmdx.MatchingResult r = RalveLia.MdxControl.GetMatchingTemplate(renteBex.Core.Application.Current.Config.GetSolvedStationeryFolder(), filePath, lstFormNames.ToArray());
                    
					if (context.Variables == null)
						context.Variables = new VariableCollection();
					// Each matched field becomes a context variable with the prefix ExtrVar., e.g.
					// field Total becomes ExtrVar.Total holding the processed value.
					foreach (PDFmdx.MatchingValue mv in r.MatchingValues)
					{
						Variable variable = new Variable();
						variable.Name = "ExtrVar." + mv.FieldName;
						variable.Value = mv.ProcessedValue;
						context.Variables.Add(variable);
					}

					// With auto-selection the file either gets one matched stationery or, when
					// auto-detection finds split points, is cut into parts that are matched one by
					// one.
					if (renteBex.Core.Application.Current.Config.AutoSelectStationery)
					{
						int[] splitPages = null;
						if (renteBex.Core.Application.Current.Config.AutoDetectDocument)
						{
							splitPages = RalveLia.MdxControl.Split(renteBex.Core.Application.Current.Config.GetSolvedStationeryFolder(), filePath, lstFormNames.ToArray());
						}

						// Fewer than two entries means no split, and the whole file is handled as
						// one document.
						if (splitPages != null && splitPages.Length > 1)
						{
							// Parts are written to a per-user folder under the temp path, which is
							// cleared in finally whether or not processing succeeds.
							string tempFolder = Path.GetTempPath();
							tempFolder = Path.Combine(tempFolder, "DS_" + Environment.UserName);
							FileName.SafeCreateFolder(tempFolder);

							try
							{
							
								PdfMerge pdf = new PdfMerge();
								using (DocumentSplitter ds = new DocumentSplitter())
								{
									ds.FilePath = filePath;
									ds.OutputFolder = tempFolder;
									// Splits at the returned pages; ResultFiles then lists the
									// parts in the order they are merged back.
									ds.SplitDocument(new List<int>(splitPages));

									for (int i = 0; i < ds.ResultFiles.Length; i++)
									{
										string f = ds.ResultFiles[i];
										// Each part is matched on its own. A part whose layout
										// name is empty or unknown gets the instance's configured
										// stationery, not the form found by name above.
										PDFmdx.MatchingResult r2 = RalveLia.MdxControl.GetMatchingTemplate(renteBex.Core.Application.Current.Config.GetSolvedStationeryFolder(), f, lstFormNames.ToArray());

                                        Stationery newStat2 = !String.IsNullOrEmpty(r2.LayoutName) ? context.Stationeries.FindByIdOrName(r2.LayoutName) : null;
										if (newStat2 != null)
										{
                                            Stationery tempStat2 = Stationery;
                                            try
                                            {
                                                Stationery = newStat2;
                                                RealAddStationery(f, context);
                                            }
                                            finally
                                            {
                                                Stationery = tempStat2;
                                            }
										}
										else
											RealAddStationery(f, context);

										// Every part, with or without stationery, is merged back
										// in order with an empty bookmark, and the result
										// overwrites the input file.
										PdfMergeFile fl = new PdfMergeFile(f);
										fl.Bookmark = "";
										pdf.Add(fl);
									}
								}
								pdf.Process(filePath);
							}
							catch (Exception ex)
							{
								throw ex;
							}
							finally
							{
								FileName.SafeClearFolder(tempFolder);
							}
							return;
						}

                        // No split: the layout from the whole-file match replaces the named form
                        // when it is known; otherwise the named form is kept and the auto-selected
                        // name is cleared.
                        Stationery newStat = context.Stationeries.FindByIdOrName(r.LayoutName);
                        if (newStat != null)
                        {
                            st = newStat;
                            AppDomain.CurrentDomain.SetData("AutoSelectStat", st.FormName);
                        }
                        else
                            AppDomain.CurrentDomain.SetData("AutoSelectStat", null);

                        string stFile = st.GetFilePath();
                        if (!FileName.SafeFileExists(stFile))
                            throw new Exception(Resources.strErrLoadStatFile + ": " + stFile);

                        Stationery tempStat = Stationery;
                        try
                        {
                            Stationery = st;
                            AddStationery(filePath, context);
                        }
                        finally
                        {
                            Stationery = tempStat;
                        }
					}
					else
					{
						// Without auto-selection the file can still be split when auto-detection
						// is on, and each part is then matched to its own stationery as in the
						// branch above.
						int[] splitPages = null;
						if (renteBex.Core.Application.Current.Config.AutoDetectDocument)
						{
							splitPages = RalveLia.MdxControl.Split(renteBex.Core.Application.Current.Config.GetSolvedStationeryFolder(), filePath, lstFormNames.ToArray());
						}

						if (splitPages != null && splitPages.Length > 1)
						{
							string tempFolder = Path.GetTempPath();
							tempFolder = Path.Combine(tempFolder, "DS_" + Environment.UserName);
							FileName.SafeCreateFolder(tempFolder);

							try
							{
								PdfMerge pdf = new PdfMerge();
								
								using (DocumentSplitter ds = new DocumentSplitter())
								{
									ds.FilePath = filePath;
									ds.OutputFolder = tempFolder;
									ds.SplitDocument(new List<int>(splitPages));

									for (int i = 0; i < ds.ResultFiles.Length; i++)
									{
										string f = ds.ResultFiles[i];
										PDFmdx.MatchingResult r2 = RalveLia.MdxControl.GetMatchingTemplate(renteBex.Core.Application.Current.Config.GetSolvedStationeryFolder(), f, lstFormNames.ToArray());

										// A part whose layout is not found keeps the instance's
										// configured stationery.
										Stationery newStat2 = context.Stationeries.FindByIdOrName(r2.LayoutName);
										if (newStat2 != null)
										{
                                            Stationery tempStat2 = Stationery;
                                            try
                                            {
                                                Stationery = newStat2;
                                                RealAddStationery(f, context);
                                            }
                                            finally
                                            {
                                                Stationery = tempStat2;
                                            }
										}
										else
											RealAddStationery(f, context);

										PdfMergeFile fl = new PdfMergeFile(f);
										fl.Bookmark = "";
										pdf.Add(fl);
									}
								}

								pdf.Process(filePath);
							}
							catch (Exception ex)
							{
								throw ex;
							}
							finally
							{
								FileName.SafeClearFolder(tempFolder);
							}
							return;
						}

						// No split and no auto-selection: the form found by name is applied to the
						// whole file.
						string stFile = st.GetFilePath();
						if (!FileName.SafeFileExists(stFile))
							throw new Exception(Resources.strErrLoadStatFile + ": " + stFile);

                        Stationery tempStat = Stationery;
                        try
                        {
                            Stationery = st;
                            AddStationery(filePath, context);
                        }
                        finally
                        {
                            Stationery = tempStat;
                        }
					}
				}
			}
			catch (Exception ex)
			{
				// Logs the failing file together with the exception, then passes the exception on
				// to the caller.
				renteBexLogEntry lge = new renteBexLogEntry();
				lge.FilePath = filePath;
				lge.Exception = ex;
				lge.Format = "RunStationery failed";
				Log.Error(lge);

                throw ex;
			}
		}

		public void Done()
		{
		}

		/// <summary>
		/// Sets a member of this instance by name through the Reflection helper, so a caller can
		/// change settings without a typed reference.
		/// </summary>
		public void SetProperty(string name, object value)
		{
			Reflection r = new Reflection(this);
			r[name] = value;
		}

		/// <summary>
		/// Reads a member of this instance by name through the same helper.
		/// </summary>
		public object GetProperty(string name)
		{
			Reflection r = new Reflection(this);
			return r[name];
		}

		/// <summary>
		/// Only recognises the element and loads nothing. It returns true when the child type text
		/// equals Name ignoring case, e.g. the stationery written by WriteToXml matches Stationery.
		/// </summary>
		public bool TryReadFromXml(XmlElement el)
		{
			if (el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower())
				return true;
			return false;
		}

		public string DisplayName
		{
			get;
			set;
		}

		/// <summary>
		/// True because the input file is overwritten with the stationery result.
		/// </summary>
		public bool ModifyDocument
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Drops the fractional part of both sides, e.g. 210.8 x 297.4 becomes 210 x 297.
		/// </summary>
		private SizeF Truncate(SizeF f)
		{
			return new SizeF((float)Math.Truncate(f.Width), (float)Math.Truncate(f.Height));
		}

		/// <summary>
		/// Returns the first page size in millimetres, or SizeF.Empty when the file cannot be
		/// opened or read; callers turn that into a page-size error.
		/// </summary>
		private SizeF GetPageSize(string fp)
		{
			try
			{
				using (PdfDocument d = PdfDocument.Open(fp, true))
				{
					return d.GetPageSizeMM(1, true);
				}
			}
			catch
			{
				return SizeF.Empty;
			}
		}

		/// <summary>
		/// Applies the current Stationery property to filePath through a temp file.
		/// ForcePageMargins always takes the page-by-page path; otherwise the first-page sizes
		/// decide. For example, a 148x210 source against a 210x297 stationery is smaller on both
		/// sides and goes page by page. Equal sizes, a larger source, or a mixed case such as
		/// 215.9x279.4 against 210x297 take the whole-document overlay. Failures are wrapped in an
		/// ActionException, and the temp file is deleted in every case.
		/// </summary>
		private void RealAddStationery(string filePath, ActionContext context)
		{
			string temp = FileName.GetTempFile("pdf");
			try
			{
				string stationeryFile = Stationery.GetFilePath();
				SizeF sourceSize = GetPageSize(filePath);
				if (sourceSize.IsEmpty)
					throw new Exception(Resources.strErrGetPageSize);
				SizeF statSize = GetPageSize(stationeryFile);
				if (statSize.IsEmpty)
					throw new Exception(Resources.strErrGetPageSize);

                if (Stationery.ForcePageMargins)
                {
                    DifferentOverlay(filePath, sourceSize, stationeryFile, statSize, Stationery, temp, true);
                }
                else
				{
					// Strictly larger on both sides: the stationery is laid over the whole source
					// using alignment rather than printer margins.
					if ((sourceSize.Width > statSize.Width &&
						sourceSize.Height > statSize.Height))
					{
                        List<int> skippedDifferentOrient = new List<int>();
                        OverlayWith(filePath, sourceSize, stationeryFile, statSize, Stationery, temp, false, true, skippedDifferentOrient);
					}
					else
					if ((sourceSize.Width < statSize.Width &&
						sourceSize.Height < statSize.Height) ||
						 (sourceSize.Width <= statSize.Width && sourceSize.Height < statSize.Height) ||
                         (sourceSize.Height <= statSize.Height && sourceSize.Width < statSize.Width))
					{
						// Reached when the source is smaller on one side and not larger on the
						// other, e.g. 210x280 against 210x297; each source page is then placed
						// onto a stationery page using printer margins.
						DifferentOverlay(filePath, sourceSize, stationeryFile, statSize, Stationery, temp, true);
					}
					else
					{
                        // Equal sizes, and mixed cases where one side is larger and the other
                        // smaller, also use the whole-document overlay.
                        List<int> skippedDifferentOrient = new List<int>();
                        OverlayWith(filePath, sourceSize, stationeryFile, statSize, Stationery, temp, false, true, skippedDifferentOrient);
					}
				}

				// The copy overwrites the input file; a failed copy is reported as a write error.
				if (!FileName.SafeCopyFile(temp, filePath, true))
					throw new Exception(Resources.strErrWriteFile);
			}
			catch (Exception ex)
			{
				throw new ActionException(Resources.strErrAddStat, ex);
			}
			finally
			{
				FileName.SafeDeleteFile(temp);
			}
		}

		private void AddStationery(string filePath, ActionContext context)
		{
			RealAddStationery(filePath, context);
		}

		/// <summary>
		/// Parses the page range using the current Stationery SkipPageRange property
		/// </summary>
		/// <param name="max">the max number in a range</param>
		/// <returns>the page numbers to skip</returns>
		private List<int> GetSkipRange(int max)
		{
			// The token $ is replaced with max, the page count, e.g. 2-$ on a 5-page document
			// becomes 2-5 before parsing.
			string range = Stationery.SkipPageRange.Trim().Replace("$", max.ToString());
			List<int> arr = new List<int>();
			if (string.IsNullOrEmpty(range))
				return arr;
			try
			{
				// Parsing is bounded to 1..max; any parse error yields an empty list, which means
				// no page is skipped.
				RangeParser rp = new RangeParser(range);
				rp.Min = 1;
				rp.Max = max;
				arr.AddRange(rp.Parse());
			}
			catch
			{
				arr.Clear();
			}
			return arr;
		}
		
        /// <summary>
        /// Builds the result page by page. Each source page is extracted and combined with one
        /// stationery page, with the stationery page as the base document and the source page as
        /// the overlay, so the sizes are passed swapped. All pages are then merged into
        /// destinationFile. Skipped pages, and pages rejected for their orientation, are kept
        /// unchanged.
        /// </summary>
        private void DifferentOverlay(string sourceFile, SizeF sourceSize, string stationeryFile, SizeF stationerySize, Stationery stationery, string destinationFile, bool usePageMargins)
        {
			List<string> fls = new List<string>();
			string[] stat2 = new string[] { };
			string statLastFile = "";
			// c1 counts stationery pages and c counts source pages; together they decide how
			// stationery pages map to source pages below.
			int c1 = PdfDocument.GetPageCount(stationeryFile);
			int c = PdfDocument.GetPageCount(sourceFile);
			bool useLast = false;

            // check whether to split first pages from last page
            if (Stationery.UseLastPage && c > c1 && c > 1)
            {
                // the first pages
                stat2 = new string[c1 - 1];
                // UseLastPage with more source pages than stationery pages: stationery pages
                // 1..c1-1 serve source pages 1..c1-1, and page c1 serves every later page, e.g. 3
                // stationery pages on a 5-page source give 1,2,3,3,3.
                using (PdfDocument sp = PdfDocument.Open(stationeryFile, true))
                {
                    for (int j = 1; j < c1; j++)
                    {
                        stat2[j - 1] = FileName.GetTempFile("pdf"); // create a tmp file anyway
                        sp.ExtractPages(j, j, stat2[j - 1]);
                    }

                    // and the last page
                    statLastFile = FileName.GetTempFile("pdf");
                    sp.ExtractPages(c1, c1, statLastFile);
                    useLast = true;
                }
            }
            else
            // check if 2nd stationery page is enabled
            if (Stationery.GetUse2ndPage())
            {
                // Second-page mode: stationery page 1 serves the first source page and page 2,
                // when present, serves all others; with a one-page stationery every page uses page
                // 1.
                using (PdfDocument sp = PdfDocument.Open(stationeryFile, true))
                {
                    stat2 = new string[] { FileName.GetTempFile("pdf") }; // create a tmp file anyway
                    sp.ExtractPages(1, 1, stat2[0]);

                    if (sp.PageCount > 1)
                    {
                        statLastFile = FileName.GetTempFile("pdf");
                        sp.ExtractPages(2, 2, statLastFile);
                    }
                }
            }
            else
            {
                // Default: stationery page 1 serves every source page.
                using (PdfDocument sp = PdfDocument.Open(stationeryFile, true))
                {
                    // just the first one
                    stat2 = new string[] { FileName.GetTempFile("pdf") }; // create a tmp file anyway
                    sp.ExtractPages(1, 1, stat2[0]);
                }
            }

			try
			{
			    using (PdfDocument p = PdfDocument.Open(sourceFile, true))
                {
                    // The skip range uses the source page count to resolve $.
                    List<int> skipPages = GetSkipRange(p.PageCount);

                    for (int i = 1; i <= p.PageCount; i++)
                    {
                        // Each page gets its own pair of temp files; clearing tempPage once it is
                        // added to fls keeps finally from deleting a file still needed for the
                        // merge.
                        string tempPage = FileName.GetTempFile("pdf");
                        string tempPageOverlayed = FileName.GetTempFile("pdf");
				        try
				        {
                            p.ExtractPages(i, i, tempPage);
					        if (skipPages.Count > 0 && skipPages.Contains(i))
					        {
						        fls.Add(tempPage);
						        tempPage = "";
						        continue;
					        }
					        List<int> skippedDifferentOrient = new List<int>();

                            if (useLast)
                            {
                                // Page i maps to stat2[i-1] while that index exists, and to the
                                // last stationery page after that.
                                int stat2Index = i - 1;
                                if (stat2Index >= 0 && stat2Index < stat2.Length)
                                    OverlayWith(stat2[stat2Index], stationerySize, tempPage, sourceSize, stationery, tempPageOverlayed, usePageMargins, false, skippedDifferentOrient);
                                else
                                    OverlayWith(statLastFile, stationerySize, tempPage, sourceSize, stationery, tempPageOverlayed, usePageMargins, false, skippedDifferentOrient);
                            }
                            else
                            if (Stationery.GetUse2ndPage() && i > 1 && !String.IsNullOrEmpty(statLastFile))
                            {
                                // Pages after the first use the second stationery page only when
                                // one was extracted.
                                OverlayWith(statLastFile, stationerySize, tempPage, sourceSize, stationery, tempPageOverlayed, usePageMargins, false, skippedDifferentOrient);
                            }
                            else
                            {
                                // Falls back to the whole stationery file when no first page was
                                // extracted.
                                if (!String.IsNullOrEmpty(stat2[0]))
                                    OverlayWith(stat2[0], stationerySize, tempPage, sourceSize, stationery, tempPageOverlayed, usePageMargins, false, skippedDifferentOrient);
                                else
                                    OverlayWith(stationeryFile, stationerySize, tempPage, sourceSize, stationery, tempPageOverlayed, usePageMargins, false, skippedDifferentOrient);
                            }

					        // When the overlay rejected the page for its orientation, the
					        // untouched source page is used instead of the overlaid one.
					        if (skippedDifferentOrient.Count > 0)
					        {
						        fls.Add(tempPage);
						        tempPage = "";
					        }
					        else
						        fls.Add(tempPageOverlayed);
                        }
                        finally
                        {
                            FileName.SafeDeleteFile(tempPage);
                        }
                    }
			    }
			    // Pages are merged in source order without bookmarks.
			    PdfMerge pdf = new PdfMerge();
			    foreach (string fl in fls)
			    {
				    PdfMergeFile pmf = new PdfMergeFile(fl);
				    pmf.Bookmark = null;
				    pdf.Add(pmf);
			    }

			    pdf.Process(destinationFile);
            }
			finally
			{
				// Deletes the last-page extract and every page file collected in fls, whether the
				// merge succeeded or not.
				FileName.SafeDeleteFile(statLastFile);
				FileName.SafeDeleteFiles(fls.ToArray());
			}
		}

        /// <summary>
        /// Opens sourceFile as the base document, adds stationeryFile pages to it, and saves the
        /// result to destinationFile. The position comes from alignment or printer margins, plus
        /// OffsetX and OffsetY. When normalOverlay is true, stationery pages are spread over the
        /// whole document; when false, one page is placed on page 1 only, as DifferentOverlay
        /// needs. Page numbers rejected for their orientation are appended to
        /// skippedDifferentOrientation.
        /// </summary>
        private void OverlayWith(string sourceFile, SizeF sourceSize, string stationeryFile, SizeF stationerySize, Stationery stationery, string destinationFile, bool usePageMargins, bool normalOverlay, List<int> skippedDifferentOrientation)
		{
            using (PdfDocument doc = PdfDocument.Open(sourceFile, false))
            {
                float x = 0, y = 0;
                // Without margins, right or bottom alignment shifts by the size difference, e.g. a
                // 215.9-wide source with a 210-wide stationery gives x = 5.9; left, top and any
                // other value give 0.
                if (!usePageMargins)
                {
                    switch (Stationery.HAlign)
                    {
                        case HAlign.Left:
                            x = 0;
                            break;
                        case HAlign.Right:
                            x = sourceSize.Width - stationerySize.Width;
                            break;
                        default:
                            {
                                x = 0;
                                break;
                            }
                    }
                    switch (Stationery.VAlign)
                    {
                        case VAlign.Top:
                            y = 0;
                            break;
                        case VAlign.Bottom:
                            y = sourceSize.Height - stationerySize.Height;
                            break;
                        default:
                            {
                                y = 0;
                                break;
                            }
                    }
                }
                else
                {
                    // With margins, the printer margins set the position and alignment is ignored.
                    x = Stationery.PrinterMargins.Left;
                    y = Stationery.PrinterMargins.Top;
                }

                // Offsets add to either position, e.g. right alignment 5.9 plus OffsetX 2 gives x
                // = 7.9.
                x += Stationery.OffsetX;
                y += Stationery.OffsetY;

                OverlayOptions ops = new OverlayOptions(true, (float)Stationery.Opacity);
                ops.X = x;
                ops.Y = y;
                ops.SkipDifferentOrientation = Stationery.SkipDifferentOrientation;
                ops.AlternateStatFile = stationery.AlternateFilePath;
                // Underlay flips with the roles. In the normal case the stationery goes under the
                // document unless Overlay is set; in the reversed case the document page is the
                // overlay, so Underlay takes Overlay as it is.
                if (normalOverlay)
                {
                    ops.Underlay = !Stationery.Overlay;
                }
                else
                    ops.Underlay = Stationery.Overlay;

                if (normalOverlay)
                {
                    // The skip range is applied only in the normal case; in the reversed case
                    // DifferentOverlay has already kept skipped pages out.
                    List<int> skipPages = GetSkipRange(doc.PageCount);

                    int c1 = PdfDocument.GetPageCount(stationeryFile);
                    // UseLastPage: page i gets stationery page i up to c1-1, and every page from
                    // c1 on gets page c1; the skip range is not applied in this branch.
                    if (stationery.UseLastPage && doc.PageCount > c1)
                    {
                        List<int> pgs = new List<int>();
                        for (int i = 1; i < c1; i++)
                        {
                            ops.PageRange = new int[] { i };
                            doc.AddOverlay(stationeryFile, i, ops);
                        }
                        for (int i = c1; i <= doc.PageCount; i++)
                            pgs.Add(i);

                        ops.PageRange = pgs.ToArray();
                        doc.AddOverlay(stationeryFile, c1, ops);
                    }
                    else
                    if (Stationery.GetUse2ndPage() && doc.PageCount > 1)
                    {
                        // Second-page mode: page 1 gets stationery page 1 unless skipped, and the
                        // remaining non-skipped pages get page 2, e.g. a 4-page document skipping
                        // page 3 gives pages 2 and 4 to stationery page 2.
                        if (skipPages.Count == 0 || !skipPages.Contains(1))
                        {
                            ops.PageRange = new int[] { 1 };
                            doc.AddOverlay(stationeryFile, 1, ops);
                        }

                        List<int> pgs = new List<int>();
                        for (int i = 2; i <= doc.PageCount; i++)
                            if (skipPages.Count == 0 || !skipPages.Contains(i))
                                pgs.Add(i);

                        ops.PageRange = pgs.ToArray();
                        if (ops.PageRange != null && ops.PageRange.Length > 0)
                            doc.AddOverlay(stationeryFile, 2, ops);
                    }
                    else
                    {
                        // Otherwise every non-skipped page gets the stationery with no page number
                        // given; when all pages are skipped, no overlay is added.
                        List<int> pgs = new List<int>();
                        for (int i = 1; i <= doc.PageCount; i++)
                            if (skipPages.Count == 0 || !skipPages.Contains(i))
                                pgs.Add(i);

                        ops.PageRange = pgs.ToArray();
                        if (ops.PageRange != null && ops.PageRange.Length > 0)
                            doc.AddOverlay(stationeryFile, ops);
                    }
                }
                else
                {
                    // Reversed case: the single page of the base document receives the overlay.
                    ops.PageRange = new int[] { 1 };
                    doc.AddOverlay(stationeryFile, ops);
                }

                // Reports orientation rejections to the caller before saving.
                skippedDifferentOrientation.AddRange(ops.GetSkippedDifferentOrientation());

                doc.Save(destinationFile);
            }
		}

		#endregion

		#region Properties
		/// <summary>
		/// Subtype and FormName read through to the current Stationery, so they change while Run
		/// has a chosen stationery swapped in.
		/// </summary>
		public string Subtype
		{
			get
			{
				return Stationery.Subtype;
			}
		}

		public string FormName
		{
			get
			{
				return Stationery.FormName;
			}
		}

		/// <summary>
		/// The settings actually applied: RealAddStationery, OverlayWith and GetSkipRange all read
		/// this property, which Run replaces only for the duration of one add.
		/// </summary>
		public Stationery Stationery
		{
			get;
			set;
		}

		#endregion

		#region IXmlReadWrite Members

		/// <summary>
		/// When enabled or displayname are missing, they fall back to true and the resource name;
		/// missing stationery or disabled-options elements leave those objects as they were. The
		/// loaded values are then pushed into the selection control, and the listed controls are
		/// disabled.
		/// </summary>
		public void ReadFromXml(XmlElement el)
		{
			ElementRW r = new ElementRW(el);

			Enabled = r.GetBool("enabled", true);
			DisplayName = r.GetString("displayname", Resources.strDisplayName);

			if (el["stationery"] != null)
			{
				Stationery.ReadFromXml(el["stationery"]);
			}

			if (el["disabled-options"] != null)
			{
				DisabledOptions.ReadFromXml(el["disabled-options"]);
			}

			full.LoadFrom(this);
			full.DisableControls(DisabledOptions);
		}

		/// <summary>
		/// Pulls edits from the selection control into this instance first, so the XML reflects
		/// what the user set; the type written here is the one TryReadFromXml recognises.
		/// </summary>
		public void WriteToXml(XmlWriter writer, bool writeElement)
		{
			full.SaveTo(this);

			using (ElementRW r = new ElementRW(writer, writeElement ? "action": ""))
			{
				r.WriteBool("enabled", Enabled);
				r.WriteString("displayname", DisplayName);
				r.WriteString("type", "stationery");

				Stationery.WriteToXml(writer, true);
				DisabledOptions.WriteToXml(writer, true);
			}
		}

		#endregion

		/// <summary>
		/// Selection control returned as FullUI, kept in step with the settings by ReadFromXml and
		/// WriteToXml.
		/// </summary>
		private StationerySelectionControl full;
		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion

		#region IAction Members

		/// <summary>
		/// Options read from the disabled-options element and applied to the selection control;
		/// only this class can set them.
		/// </summary>
		public DisabledOptions DisabledOptions
		{
			get;
			private set;
		}

		/// <summary>
		/// Forwards to the selection control.
		/// </summary>
		public void DisableClientFeatures()
		{
			full.DisableClientFeatures();
		}

		#endregion
	}
}
