// Stand-in for the commercial PdfNET library (PdfMerge, PdfMergeFile, BookmarkTreeBuilder), written
// over PDFsharp 6.2.4.

using System.Collections;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Pdf;
using SharpDocument = PdfSharp.Pdf.PdfDocument;

namespace PdfNET
{
    public class PdfMergeFile
    {
        /// <summary>The bookmark is the file's name without extension.</summary>
        public PdfMergeFile(string filePath)
            : this(Path.GetFileNameWithoutExtension(filePath), filePath)
        {
        }

        public PdfMergeFile(string bookmark, string filePath)
        {
            Bookmark = bookmark;
            FilePath = filePath;
        }

        /// <summary>Outline entry for the file's first page; null or empty: none.</summary>
        public string Bookmark { get; set; }

        public string FilePath { get; set; }
    }

    public class PdfMerge : IEnumerable<PdfMergeFile>
    {
        private readonly List<PdfMergeFile> files = new List<PdfMergeFile>();

        public PdfMerge()
        {
            PdfExportSettings = new PdfExportSettings();
        }

        public PdfExportSettings PdfExportSettings { get; private set; }

        public void Add(PdfMergeFile file)
        {
            files.Add(file);
        }

        public IEnumerator<PdfMergeFile> GetEnumerator()
        {
            return files.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return files.GetEnumerator();
        }

        /// <summary>Writes the files' pages in order to outFile, with each file's Bookmark as an outline entry.</summary>
        public void Process(string outFile)
        {
            Process(outFile, null);
        }

        /// <summary>As Process(outFile), the outline coming from builder instead of the files' bookmarks.</summary>
        public void Process(string outFile, BookmarkTreeBuilder builder)
        {
            List<SharpDocument> sources = new List<SharpDocument>();
            try
            {
                using (SharpDocument target = new SharpDocument())
                {
                    Dictionary<string, PdfPage> firstPages = new Dictionary<string, PdfPage>();
                    foreach (PdfMergeFile file in files)
                    {
                        SharpDocument source = PdfDocument.OpenImport(File.ReadAllBytes(file.FilePath));
                        sources.Add(source);
                        PdfPage first = null;
                        foreach (PdfPage page in source.Pages)
                        {
                            PdfPage added = target.AddPage(page);
                            if (first == null)
                                first = added;
                        }
                        if (first == null)
                            continue;
                        if (!firstPages.ContainsKey(file.FilePath))
                            firstPages[file.FilePath] = first;
                        if (builder == null && !string.IsNullOrEmpty(file.Bookmark))
                            target.Outlines.Add(file.Bookmark, first);
                    }
                    if (builder != null)
                        builder.Build(target.Outlines, firstPages);
                    PdfExportSettings.Apply(target.Info, PdfDocument.DefaultCreator);
                    target.Save(outFile);
                }
            }
            finally
            {
                foreach (SharpDocument source in sources)
                    source.Dispose();
            }
        }
    }

    /// <summary>
    /// Outline of a folder merge: one entry per sub-folder of rootFolder (named after it, nested as the
    /// folders are), holding one entry per file titled from bookmarks (file path to title; the file's
    /// name where it has none).
    /// </summary>
    public class BookmarkTreeBuilder
    {
        private readonly string[] files;
        private readonly string rootFolder;
        private readonly Dictionary<string, string> bookmarks;

        public BookmarkTreeBuilder(string[] files, string rootFolder, Dictionary<string, string> bookmarks)
        {
            this.files = files;
            this.rootFolder = rootFolder;
            this.bookmarks = bookmarks;
        }

        internal void Build(PdfOutlineCollection root, Dictionary<string, PdfPage> firstPages)
        {
            Dictionary<string, PdfOutline> folders = new Dictionary<string, PdfOutline>();
            string rootPath = Path.GetFullPath(rootFolder).TrimEnd('/', '\\');
            foreach (string file in files)
            {
                PdfPage page;
                if (!firstPages.TryGetValue(file, out page))
                    continue;
                string dir = Path.GetDirectoryName(Path.GetFullPath(file));
                string relative = dir.Length > rootPath.Length && dir.StartsWith(rootPath) ? dir.Substring(rootPath.Length) : "";
                PdfOutlineCollection level = root;
                string key = "";
                foreach (string part in relative.Split(new char[] { '/', '\\' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    key += "/" + part;
                    PdfOutline folder;
                    if (!folders.TryGetValue(key, out folder))
                    {
                        folder = level.Add(part, page, true);
                        folders[key] = folder;
                    }
                    level = folder.Outlines;
                }
                string title;
                if (bookmarks == null || !bookmarks.TryGetValue(file, out title) || string.IsNullOrEmpty(title))
                    title = Path.GetFileNameWithoutExtension(file);
                level.Add(title, page);
            }
        }
    }
}
