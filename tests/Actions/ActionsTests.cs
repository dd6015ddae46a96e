/*
 * Tests the four action plug-ins end to end: each test writes input files into its own temporary
 * folder, builds an action's XML definition as a string, runs it through EngineRun's batch or
 * client path, then checks ctx.Errors and the files the action left behind, reading PDFs back with
 * PdfSharp. xUnit makes a new instance of the class for every test, so dir and mgr belong to one
 * test, and Dispose releases the plug-in manager afterwards. Paths go through X before they are
 * pasted into XML text, so characters such as & or < in a folder name cannot break the definition.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using renteBex.Actions;
using renteBex.Tests.Core;
using Xunit;

namespace renteBex.Tests.Actions
{
    /// <summary>
    /// The action plug-ins Merge, Metadata, Run and SaveAs, loaded by ActionManager from
    /// renteBex.Actions.*.dll and run as a watched folder's action or as a client action.
    /// </summary>
    public class ActionsTests : IDisposable
    {
        /// <summary>
        /// A fresh folder for each test instance, so files of one test never meet another test's
        /// files.
        /// </summary>
        readonly string dir = TestUtil.NewTempDir();
        readonly ActionManager mgr = new ActionManager();

        public void Dispose()
        {
            mgr.Dispose();
        }

        /// <summary>
        /// SecurityElement.Escape turns &lt;, &gt;, &amp;, " and ' into entities, which makes any
        /// path usable as element text in the definitions below.
        /// </summary>
        static string X(string s)
        {
            return SecurityElement.Escape(s);
        }

        string Path_(string name)
        {
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// Each page width is unique to its source file, so the list of widths shows the order: 400
        /// for the insert file, two pages of 595 for the document itself, then 500 and 500 for the
        /// append file.
        /// </summary>
        [Fact]
        public void MergePutsInsertFileBeforeAndAppendFileAfterTheDocument()
        {
            // The page widths tell the three files apart.
            string insert = TestPdf.Write(Path_("insert.pdf"), new float[] { 400 }, new[] { "INSERT" });
            string append = TestPdf.Write(Path_("append.pdf"), new float[] { 500, 500 }, new[] { "APPEND 1", "APPEND 2" });
            string doc = TestPdf.Write(Path_("doc.pdf"), "DOC 1", "DOC 2");

            ActionContext ctx = EngineRun.Batch(mgr,
                "<action><type>merge</type><enabled>true</enabled>" +
                "<enableinsert>true</enableinsert><insertfile>" + X(insert) + "</insertfile>" +
                "<enableappend>true</enableappend><appendfile>" + X(append) + "</appendfile></action>",
                doc, null);

            Assert.Empty(ctx.Errors);
            // Widths are rounded to whole points so float noise cannot fail the comparison; the
            // empty outline list shows the merge added no bookmarks.
            using (PdfDocument pdf = PdfReader.Open(doc, PdfDocumentOpenMode.Import))
            {
                Assert.Equal(new[] { 400, 595, 595, 500, 500 },
                    pdf.Pages.Cast<PdfPage>().Select(p => (int)Math.Round(p.Width.Point)).ToArray());
                Assert.Empty(pdf.Outlines);
            }
        }

        /// <summary>
        /// Gives the file five known Info entries, which the metadata tests expect either to be
        /// replaced or kept unchanged.
        /// </summary>
        string WritePdfWithMetadata(string name)
        {
            string path = TestPdf.Write(Path_(name), "PAGE");
            using (PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Modify))
            {
                pdf.Info.Title = "Old title";
                pdf.Info.Subject = "Old subject";
                pdf.Info.Author = "Old author";
                pdf.Info.Keywords = "k1";
                pdf.Info.Creator = "OrigApp";
                pdf.Save(path);
            }
            return path;
        }

        /// <summary>
        /// Import mode only reads; the returned Info carries the entries the tests compare.
        /// </summary>
        static PdfDocumentInformation ReadInfo(string path)
        {
            using (PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                return pdf.Info;
        }

        /// <summary>
        /// Traced with invoice.pdf: %FILENAME% gives "invoice" (no extension), %ORIG_TITLE% the old
        /// "Old title", %FILEEXT% "pdf" without the dot, %CUSTOMER% comes from the passed variables
        /// as "ACME", and %ORIG_KEYWORDS% gives "k1", so keywords read "k1, new". With meta-keep
        /// false the creator is replaced as well.
        /// </summary>
        [Fact]
        public void MetadataWritesSolvedTemplatesWithCreatorAndProducer()
        {
            string file = WritePdfWithMetadata("invoice.pdf");

            ActionContext ctx = EngineRun.Batch(mgr,
                "<action><type>metadata</type><enabled>true</enabled>" +
                "<meta-title>%FILENAME% - %ORIG_TITLE%</meta-title><meta-subject>%FILEEXT%</meta-subject>" +
                "<meta-author>%CUSTOMER%</meta-author><meta-keywords>%ORIG_KEYWORDS%, new</meta-keywords>" +
                "<meta-keep>false</meta-keep></action>",
                file, EngineRun.Vars("CUSTOMER", "ACME"));

            Assert.Empty(ctx.Errors);
            PdfDocumentInformation info = ReadInfo(file);
            Assert.Equal("invoice - Old title", info.Title);
            Assert.Equal("pdf", info.Subject);
            Assert.Equal("ACME", info.Author);
            Assert.Equal("k1, new", info.Keywords);
            Assert.Equal("renteBex.NET", info.Creator);
            Assert.Contains("PdfNET - www.pdftools.at", info.Producer);
        }

        /// <summary>
        /// Runs on the client path; with meta-keep true every old entry, the creator included,
        /// outlasts the new title and author given in the definition.
        /// </summary>
        [Fact]
        public void MetadataKeepsTheExistingEntriesWhenAsked()
        {
            string file = WritePdfWithMetadata("letter.pdf");

            ActionContext ctx = EngineRun.Client(mgr,
                "<action><type>metadata</type><enabled>true</enabled>" +
                "<meta-title>New title</meta-title><meta-author>New author</meta-author>" +
                "<meta-keep>true</meta-keep></action>",
                file);

            Assert.Empty(ctx.Errors);
            PdfDocumentInformation info = ReadInfo(file);
            Assert.Equal("Old title", info.Title);
            Assert.Equal("Old subject", info.Subject);
            Assert.Equal("Old author", info.Author);
            Assert.Equal("k1", info.Keywords);
            Assert.Equal("OrigApp", info.Creator);
        }

        /// <summary>
        /// The script writes its first three arguments joined by | into the file named by the
        /// fourth; %FILENAME% stays quoted because "order 7" holds a space, so it must reach $1 as
        /// one argument.
        /// </summary>
        [Fact]
        public void RunStartsTheProgramWithSolvedArgumentsAndWaits()
        {
            string file = TestPdf.Write(Path_("order 7.pdf"), "PAGE");
            string script = Path_("args.sh");
            string output = Path_("args.txt");
            File.WriteAllText(script, "echo \"$1|$2|$3\" > \"$4\"\n");

            ActionContext ctx = EngineRun.Batch(mgr,
                "<action><type>run</type><enabled>true</enabled><file>/bin/sh</file><shellexec>false</shellexec>" +
                "<commandline>" + X("\"" + script + "\" \"%FILENAME%\" %FILEEXT% %CUSTOMER% \"" + output + "\"") + "</commandline>" +
                "<wait>true</wait><interactive>false</interactive><timeout>20</timeout></action>",
                file, EngineRun.Vars("CUSTOMER", "ACME"));

            Assert.Empty(ctx.Errors);
            // Wait: the program has ended when the action returns.
            Assert.Equal("order 7|pdf|ACME", File.ReadAllText(output).Trim());
        }

        /// <summary>
        /// The process state is the field after the last ')', because the command name inside
        /// parentheses may itself contain spaces or ')'. State Z, a process that has ended but not
        /// yet been reaped, counts as not running, and a missing /proc entry throws an IOException,
        /// which also means not running.
        /// </summary>
        static bool Running(int pid)
        {
            try
            {
                string stat = File.ReadAllText("/proc/" + pid + "/stat");
                return !stat.Substring(stat.LastIndexOf(')') + 1).TrimStart().StartsWith("Z");
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// The script records its pid and then uses exec so that pid is the sleeping process
        /// itself; with a one-second timeout the action must fail with one error wrapping an
        /// ActionException, return well before the 60-second sleep, and leave that process ended
        /// within 5000 ms.
        /// </summary>
        [Fact]
        public void RunKillsTheProgramAtTheTimeoutAndFails()
        {
            string file = TestPdf.Write(Path_("doc.pdf"), "PAGE");
            string script = Path_("sleep.sh");
            string pidFile = Path_("pid.txt");
            File.WriteAllText(script, "echo $$ > \"$1\"\nexec sleep 60\n");

            Stopwatch sw = Stopwatch.StartNew();
            ActionContext ctx = EngineRun.Client(mgr,
                "<action><type>run</type><enabled>true</enabled><file>/bin/sh</file>" +
                "<commandline>" + X("\"" + script + "\" \"" + pidFile + "\"") + "</commandline>" +
                "<wait>true</wait><timeout>1</timeout></action>",
                file);
            sw.Stop();

            // Assert.Single also fails if the timeout raised more than one error.
            ActionException err = Assert.Single(ctx.Errors);
            Assert.IsType<ActionException>(err.InnerException);
            Assert.True(sw.Elapsed.TotalSeconds < 20, "waited " + sw.Elapsed);
            int pid = int.Parse(File.ReadAllText(pidFile).Trim());
            Assert.True(TestUtil.WaitFor(() => !Running(pid), 5000), "program still running");
        }

        /// <summary>
        /// Without a timeout element the action waits the whole second of sleep, so the output file
        /// already exists when Batch returns.
        /// </summary>
        [Fact]
        public void RunWithoutATimeoutWaitsForTheProgramToEnd()
        {
            string file = TestPdf.Write(Path_("doc.pdf"), "PAGE");
            string script = Path_("slow.sh");
            string output = Path_("slow.txt");
            File.WriteAllText(script, "sleep 1\necho done > \"$1\"\n");

            ActionContext ctx = EngineRun.Batch(mgr,
                "<action><type>run</type><enabled>true</enabled><file>/bin/sh</file><shellexec>false</shellexec>" +
                "<commandline>" + X("\"" + script + "\" \"" + output + "\"") + "</commandline>" +
                "<wait>true</wait></action>",
                file, null);

            Assert.Empty(ctx.Errors);
            Assert.Equal("done", File.ReadAllText(output).Trim());
        }

        /// <summary>
        /// %CUSTOMER% resolves to ACME in both folder and name, giving out/ACME/invoice_ACME.pdf;
        /// the folder is created first. The second run finds that name taken and, with overwrite
        /// false, writes "invoice_ACME (1).pdf" instead.
        /// </summary>
        [Fact]
        public void SaveAsCopiesUnderTheSolvedNameAndNeverOverwritesUnlessAsked()
        {
            string file = TestPdf.Write(Path_("invoice.pdf"), "PAGE");
            string outRoot = Path_("out");
            Directory.CreateDirectory(Path.Combine(outRoot, "ACME"));
            string def = "<action><type>saveas</type><enabled>true</enabled>" +
                "<folder>" + X(Path.Combine(outRoot, "%CUSTOMER%")) + "</folder>" +
                "<filename>%ORIGNAME%_%CUSTOMER%.%ORIGEXT%</filename>" +
                "<overwrite>false</overwrite><showsaveas>false</showsaveas></action>";

            Assert.Empty(EngineRun.Batch(mgr, def, file, EngineRun.Vars("CUSTOMER", "ACME")).Errors);
            Assert.Empty(EngineRun.Batch(mgr, def, file, EngineRun.Vars("CUSTOMER", "ACME")).Errors);

            // Sorting makes the comparison independent of the order the file system lists the
            // names.
            string[] copies = Directory.GetFiles(Path.Combine(outRoot, "ACME")).Select(Path.GetFileName).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "invoice_ACME (1).pdf", "invoice_ACME.pdf" }, copies);
            // Both copies must match the source byte for byte, and the source must still exist:
            // the action copies rather than moves.
            foreach (string c in copies)
                Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(outRoot, "ACME", c)));
            Assert.True(File.Exists(file));
        }

        /// <summary>
        /// With no filename element the copy keeps the source's name, letter.pdf, and overwrite
        /// true replaces the existing "old" file instead of adding a numbered one.
        /// </summary>
        [Fact]
        public void SaveAsOverwritesUnderTheDefaultNameWhenAsked()
        {
            string file = TestPdf.Write(Path_("letter.pdf"), "PAGE");
            string outDir = Path_("out");
            Directory.CreateDirectory(outDir);
            File.WriteAllText(Path.Combine(outDir, "letter.pdf"), "old");

            ActionContext ctx = EngineRun.Client(mgr,
                "<action><type>saveas</type><enabled>true</enabled><folder>" + X(outDir) + "</folder>" +
                "<overwrite>true</overwrite><showsaveas>false</showsaveas></action>",
                file);

            Assert.Empty(ctx.Errors);
            Assert.Equal(new[] { "letter.pdf" }, Directory.GetFiles(outDir).Select(Path.GetFileName).ToArray());
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(outDir, "letter.pdf")));
        }

        /// <summary>
        /// Serializes one action to a string without an XML declaration, so EngineRun.Element can
        /// parse it back and two results can be compared as text.
        /// </summary>
        static string Write(IAction act)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
                act.WriteToXml(w, true);
            return sb.ToString();
        }

        /// <summary>
        /// Each row gives an action type and its settings; {dir} stands for the escaped temporary
        /// folder, and the merge row points at a.pdf and b.pdf, which the test writes first.
        /// </summary>
        [Theory]
        [InlineData("merge", "<enableinsert>true</enableinsert><insertfile>{dir}/a.pdf</insertfile>" +
            "<enableappend>true</enableappend><appendfile>{dir}/b.pdf</appendfile>")]
        [InlineData("metadata", "<meta-title>T %FILENAME%</meta-title><meta-subject>S</meta-subject>" +
            "<meta-author>A</meta-author><meta-keywords>K</meta-keywords><meta-keep>true</meta-keep>" +
            "<variables><variable><name>CUSTOMER</name><value>ACME</value></variable></variables>")]
        [InlineData("run", "<file>/bin/echo</file><shellexec>true</shellexec><commandline>\"%FILE%\" x</commandline>" +
            "<wait>true</wait><interactive>true</interactive><timeout>42</timeout>" +
            "<variables><variable><name>CUSTOMER</name><value>ACME</value></variable></variables>")]
        [InlineData("saveas", "<folder>{dir}/%CUSTOMER%</folder><filename>%ORIGNAME%_x.pdf</filename>" +
            "<overwrite>true</overwrite><showsaveas>false</showsaveas><savelastfolder>true</savelastfolder>" +
            "<variables><variable><name>CUSTOMER</name><value>ACME</value></variable></variables>")]
        public void SettingsSurviveWriteAndReadXml(string type, string settings)
        {
            TestPdf.Write(Path_("a.pdf"), "A");
            TestPdf.Write(Path_("b.pdf"), "B");
            // The definition wraps the settings with enabled false, a display name and disabled
            // options, so those common elements are round-tripped too.
            XmlElement def = EngineRun.Element(("<action><type>" + type + "</type><enabled>false</enabled>" +
                "<displayname>My " + type + "</displayname>" + settings +
                "<disabled-options><options>x,y</options></disabled-options></action>").Replace("{dir}", X(dir)));

            IAction first = mgr.CreateInstanceOf(type);
            first.ReadFromXml(def);
            string written = Write(first);

            XmlElement back = EngineRun.Element(written);
            // Only first-level elements are checked, by their first match of the same name; for
            // nested ones such as variables, InnerText joins all inner text, so name and value are
            // compared together.
            foreach (XmlElement e in def.ChildNodes.OfType<XmlElement>())
            {
                Assert.True(back[e.Name] != null, e.Name + " not written");
                Assert.Equal(e.InnerText, back[e.Name].InnerText);
            }

            // A second instance must accept the written XML, and writing it again must give
            // exactly the same text, which shows nothing is lost or added in a second pass.
            IAction second = mgr.CreateInstanceOf(type);
            Assert.True(second.TryReadFromXml(back));
            second.ReadFromXml(back);
            Assert.Equal(written, Write(second));
            Assert.False(second.Enabled);
        }
    }
}
