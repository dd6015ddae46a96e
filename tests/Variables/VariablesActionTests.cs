/*
 * Tests the ExtractVars action as ActionManager creates it, with settings from VarsDef: "x" takes
 * every bracketed value and "last" takes those on the last page only. One test runs it before a
 * saveas action whose file name holds %extrvar.x% and %extrvar.last%, so the saved name shows the
 * values. Another gives the definition through a batch context and runs it on a missing file. A
 * third writes the settings and reads them back.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
using renteBex.Actions;
using renteBex.Core;
using renteBex.Tests.Core;
using Xunit;

namespace renteBex.Tests.Variables
{
    /// <summary>
    /// 013's ExtractVariablesAction ("ExtractVars"), loaded by ActionManager from
    /// renteBex.Actions.Variables.dll, publishing extrvar.&lt;name&gt; for the actions after it.
    /// </summary>
    public class VariablesActionTests : IDisposable
    {
        readonly string dir = TestUtil.NewTempDir();
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and manager,
        /// and Dispose releases that manager afterwards.
        /// </summary>
        readonly ActionManager mgr = new ActionManager();

        public void Dispose()
        {
            mgr.Dispose();
        }

        /// <summary>
        /// The temp path goes into the saveas XML as text, so characters such as &amp; or &lt; are
        /// escaped to keep the document well-formed.
        /// </summary>
        static string X(string s)
        {
            return SecurityElement.Escape(s);
        }

        const string VarsDef =
            "<action><type>extractvars</type><enabled>true</enabled><displayname>Vars</displayname>" +
            "<variables-collection>" +
            "<var-def><name>x</name><first-page-only>false</first-page-only><last-page-only>false</last-page-only>" +
            "<page-range></page-range><start-delim>[</start-delim><end-delim>]</end-delim><area>false</area>" +
            "<area-left>0</area-left><area-top>0</area-top><area-width>0</area-width><area-height>0</area-height></var-def>" +
            "<var-def><name>last</name><first-page-only>false</first-page-only><last-page-only>true</last-page-only>" +
            "<page-range></page-range><start-delim>[</start-delim><end-delim>]</end-delim><area>false</area>" +
            "<area-left>0</area-left><area-top>0</area-top><area-width>0</area-width><area-height>0</area-height></var-def>" +
            "</variables-collection></action>";

        static XmlElement Element(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        /// <summary>
        /// CreateInstanceOf picks the action by its type name, then ReadFromXml loads its settings
        /// from the parsed element.
        /// </summary>
        IAction Read(string type, string xml)
        {
            IAction act = mgr.CreateInstanceOf(type);
            act.ReadFromXml(Element(xml));
            return act;
        }

        [Fact]
        public void ExtractedValuesFeedALaterActionsPlaceholder()
        {
            string pdf = TestPdf.Write(Path.Combine(dir, "in.pdf"), "Order [A1]", "Order [B2]");
            string outDir = Path.Combine(dir, "out");
            Directory.CreateDirectory(outDir);

            IAction vars = Read("ExtractVars", VarsDef);
            IAction saveAs = Read("saveas", "<action><type>saveas</type><enabled>true</enabled>" +
                "<folder>" + X(outDir) + "</folder><filename>%extrvar.x%_%extrvar.last%.pdf</filename>" +
                "<overwrite>true</overwrite><showsaveas>false</showsaveas></action>");

            ActionContext ctx = new ActionContext();
            // Both actions run in order on one context, so the values ExtractVars publishes are
            // set before saveas expands its file name.
            new ActionCollection(new[] { vars, saveAs }).Run(pdf, ctx, null);

            Assert.Empty(ctx.Errors);
            // Several matches are joined by commas; "last" takes the last page only.
            Assert.Equal(new[] { "A1,B2_B2.pdf" }, Directory.GetFiles(outDir).Select(Path.GetFileName).ToArray());
        }

        [Fact]
        public void BatchDefinitionIsReadAndAMissingFileFailsAsActionException()
        {
            IAction vars = mgr.CreateInstanceOf("ExtractVars");
            ActionContext ctx = new ActionContext();
            ctx.IsBatch = true;
            // No ReadFromXml call here: in batch mode the settings come from ActionDefinition, and
            // the VariableNames check below shows they were read.
            ctx.ActionDefinition = VarsDef;

            // The names are checked after the failed run, so the definition is read before the
            // missing file raises the error.
            ActionException ex = Assert.Throws<ActionException>(() => vars.Run(Path.Combine(dir, "missing.pdf"), ctx));
            Assert.IsType<InvalidOperationException>(ex.InnerException);
            // Read through dynamic, so the property is found at run time on the concrete action
            // type.
            Assert.Equal(new[] { "extrvar.x", "extrvar.last" }, ((dynamic)vars).VariableNames);
        }

        [Fact]
        public void SettingsWrittenThroughTheEditorReadBackTheSame()
        {
            // Replace changes every occurrence, so both definitions get area true, left 5.5 and
            // top 40.
            IAction first = Read("ExtractVars", VarsDef.Replace("<area>false</area><area-left>0</area-left><area-top>0</area-top>",
                "<area>true</area><area-left>5.5</area-left><area-top>40</area-top>"));
            Assert.NotNull(first.FullUI);

            string written = Write(first);
            IAction second = mgr.CreateInstanceOf("ExtractVars");
            // TryReadFromXml must accept the written XML before ReadFromXml loads it into the
            // second action.
            Assert.True(second.TryReadFromXml(Element(written)));
            second.ReadFromXml(Element(written));

            // One write-read cycle must give back the same string. The first area element must
            // still read "true" and area-top must still read "40".
            Assert.Equal(written, Write(second));
            XmlElement back = Element(written);
            Assert.Equal("true", back["variables-collection"].GetElementsByTagName("area")[0].InnerText);
            Assert.Equal("40", back["variables-collection"].GetElementsByTagName("area-top")[0].InnerText);
        }

        static string Write(IAction act)
        {
            StringBuilder sb = new StringBuilder();
            // Leaving out the declaration keeps the string to the action element alone, so Element
            // can parse it back. Disposing the writer flushes it into sb before ToString.
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
                act.WriteToXml(w, true);
            return sb.ToString();
        }
    }
}
