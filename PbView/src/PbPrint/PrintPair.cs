/*
 * Holds one queued print job: a print set, a document path and the pw string, all set once by the
 * constructor and only read afterwards.
 */
namespace PbView.PbPrint
{
	/// <summary>
	/// Used to build a print job queue.
	/// </summary>
	internal class PrintPair
	{
		PbPrintSet printSet;
		string pw;
		string path = "";

		internal PrintPair(PbPrintSet printSet, string path, string pw)
		{
			this.printSet = printSet;
			this.path = path;
			this.pw = pw;
		}

		internal PbPrintSet PrintSet
		{
			get { return printSet; }
		}

		internal string Path
		{
			get { return path; }
		}

		internal string Pw
		{
			get { return pw; }
		}
	}
}
