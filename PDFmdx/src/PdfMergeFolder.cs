/*
 * Collects the PDF files under a root folder in a fixed order and merges them into one destination
 * PDF, handing the same ordered list to a bookmark builder. GetFilesFromFolder walks the tree
 * depth first, placing every file from a folder's subfolders before that folder's own files.
 * ProcessFolder then adds the files to a fresh PdfMerge in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using PdfNET;

namespace PDFmdx
{
	/// <summary>
	/// Implements recursive merging of every PDF in a folder structure. 
	/// </summary>
	public class PdfMergeFolder
	{

        /// <summary>
        /// Optional custom ordering. It is called either with two folder paths and folder set to
        /// true, or with two dictBookmarks values and folder set to false, plus the depth (0 at the
        /// root) and Tag. Without it, paths are compared with string.CompareTo.
        /// </summary>
        public delegate int FileFolderCompareFunction(string f1, string f2, int level, object tag, bool folder);
        public FileFolderCompareFunction Compare = null;

        public object Tag = null;
		private void GetFilesFromFolder(String folder, List<string> files, int level, Dictionary<string, string> dictBookmarks)
		{
            List<string> subFolders = new List<string>();
            foreach (string folder1 in Directory.GetDirectories(folder))
            {
                subFolders.Add(folder1);
                
            }
            subFolders.Sort(delegate(string f1, string f2)
            {
                if (Compare != null)
                {
                    return Compare(f1, f2, level, Tag, true);
                }
                else
                {
                    return f1.CompareTo(f2);
                }
            });

            foreach (string folder1 in subFolders)
            {
                this.GetFilesFromFolder(folder1, files, level + 1, dictBookmarks);
            }

            List<string> pdfs = new List<string>();
            foreach (string pdf in Directory.GetFiles(folder, "*.pdf"))
            {
                pdfs.Add(pdf);
            }
            pdfs.Sort(delegate(string f1, string f2)
            {
                if (Compare != null)
                {
                    // When Compare is set, each PDF path found here must be a key in
                    // dictBookmarks, or the indexer throws KeyNotFoundException.
                    return Compare(dictBookmarks[f1], dictBookmarks[f2], level, Tag, false);
                }
                else
                {
                    return f1.CompareTo(f2);
                }
            });

            files.AddRange(pdfs);

        }

		private PdfMerge merge = null;

		public void ProcessFolder(string rootFolder, string destPdf, Dictionary<string, string> dictBookmarks)
		{
            // A new merger is created per call, so files from a previous call are not carried
            // over.
            merge = new PdfMerge();

            List<string> files = new List<string>();
            GetFilesFromFolder(rootFolder, files, 0, dictBookmarks);
           
            BookmarkTreeBuilder builder = new BookmarkTreeBuilder(files.ToArray(), rootFolder, dictBookmarks);


            foreach (string file in files)
            {
                merge.Add(new PdfMergeFile(file));
            }


            merge.Process(destPdf, builder);
		}

	}
}
