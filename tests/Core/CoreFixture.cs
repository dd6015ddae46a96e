using System;
using System.IO;
using System.Security;
using renteBex.Core;
using Xunit;

namespace renteBex.Tests.Core
{
    /// <summary>
    /// Tests that use renteBex.Core.Application.Current (a process-wide singleton) share this collection,
    /// so they never run side by side.
    /// </summary>
    [CollectionDefinition(CoreFixture.Name)]
    public class CoreCollection : ICollectionFixture<CoreFixture>
    {
    }

    /// <summary>
    /// Starts the engine as the server does (IsClient false) from a config file written here: a stationery
    /// folder, capture/log folders and one watched folder "Invoices" whose action is the Security action.
    /// </summary>
    public class CoreFixture : IDisposable
    {
        public const string Name = "renteBex.Core.Application";

        public string Root { get; private set; }
        public string ConfigFile { get; private set; }
        public string StationeryFolder { get; private set; }
        public string InFolder { get; private set; }
        public string ArchiveFolder { get; private set; }
        public string ErrorFolder { get; private set; }
        public string CaptureFolder { get; private set; }

        public CoreFixture()
        {
            Root = TestUtil.NewTempDir();
            StationeryFolder = Dir("Stationeries");
            InFolder = Dir("In");
            ArchiveFolder = Dir("Archive");
            ErrorFolder = Dir("Error");
            CaptureFolder = Dir("Capture");

            TestPdf.Write(Path.Combine(StationeryFolder, "Letter.pdf"), "Letter");
            TestPdf.Write(Path.Combine(StationeryFolder, "Memo_02.pdf"), "Memo colour");
            TestPdf.Write(Path.Combine(StationeryFolder, "Memo_03.pdf"), "Memo b/w");
            File.WriteAllText(Path.Combine(StationeryFolder, "Invoice.pmdx"),
                "<mdx><fields><mdx-field name=\"Total\"/><mdx-field name=\"Customer\"/></fields></mdx>");

            ConfigFile = Path.Combine(Root, "renteBex.xml");
            File.WriteAllText(ConfigFile,
@"<configuration>
  <general>
    <stationeryfolder>" + X(StationeryFolder) + @"</stationeryfolder>
    <logfolder>" + X(Dir("Log")) + @"</logfolder>
    <filecapturefolder>" + X(CaptureFolder) + @"</filecapturefolder>
    <actionxmlfolder>" + X(Root) + @"</actionxmlfolder>
    <copydefstat>true</copydefstat>
    <migrate-stat>false</migrate-stat>
  </general>
  <folders>
    <folders>
      <folder>
        <folderpath>" + X(InFolder) + @"</folderpath>
        <errorfolder>" + X(ErrorFolder) + @"</errorfolder>
        <archivefolder>" + X(ArchiveFolder) + @"</archivefolder>
        <enabled>true</enabled>
        <name>Invoices</name>
        <afterprocessed>1</afterprocessed>
        <aftererror>1</aftererror>
        <deletebatchpages>true</deletebatchpages>
        <pdffiles>true</pdffiles>
        <actions>
          <action>
            <type>security</type>
            <enabled>true</enabled>
            <user-password>folder-pw</user-password>
            <owner-password>folder-owner</owner-password>
            <permit-print>false</permit-print>
          </action>
        </actions>
      </folder>
    </folders>
  </folders>
  <actions>
    <action-list>
      <action>
        <type>security</type>
        <enabled>false</enabled>
      </action>
    </action-list>
  </actions>
</configuration>
");
            Application.IsClient = false;
            Application.IsService = false;
            Application.CustomConfigFile = ConfigFile;
            Application.CustomConfigFileReadOnly = false;
            Application.Reinitialize();
        }

        string Dir(string name)
        {
            string d = Path.Combine(Root, name);
            Directory.CreateDirectory(d);
            return d;
        }

        static string X(string s)
        {
            return SecurityElement.Escape(s);
        }

        /// <summary>
        /// Starts the watched folders once (the processing loop polls them from then on). The loop is an
        /// asynchronous operation of the calling thread's synchronization context; xunit's context would wait for
        /// it to end before it ends the test, so it is started outside that context.
        /// </summary>
        public void StartProcessing()
        {
            if (Application.Current.BatchProcessor.IsStarted)
                return;
            System.Threading.SynchronizationContext context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                Application.Current.BatchProcessor.Start();
            }
            finally
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        public void Dispose()
        {
            try
            {
                Application.Current.BatchProcessor.Stop(5);
            }
            catch
            {
            }
            Application.CustomConfigFile = null;
        }
    }
}
