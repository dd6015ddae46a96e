using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using renteBex.Core;

namespace renteBex.Tests.Service
{
    /// <summary>
    /// One run of the real service: writes the server's config file (the service reads it from the common folder,
    /// renteBex.NET-Server/renteBex.xml; the former file is put back afterwards), starts bin/renteBex.SvcHost.exe with
    /// mono-service (working folder bin/, where the action plug-ins are found) and stops it with SIGTERM to the pid
    /// in the lock file. Dispose ends the process whatever happened.
    /// </summary>
    sealed class ServiceRun : IDisposable
    {
        public const string Url = "http://127.0.0.1:8890/renteBexServerRemoting";

        public string Root { get; private set; }
        public string LockFile { get; private set; }
        public Process Process { get; private set; }

        readonly string configFile;
        readonly byte[] oldConfig;

        public ServiceRun()
        {
            Root = TestUtil.NewTempDir();
            LockFile = Path.Combine(Root, "service.lock");
            configFile = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "renteBex.NET-Server"), "renteBex.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(configFile));
            oldConfig = File.Exists(configFile) ? File.ReadAllBytes(configFile) : null;
        }

        /// <summary>Writes the server's config with the given watched folders (see Folder).</summary>
        public void Configure(string foldersXml)
        {
            File.WriteAllText(configFile,
@"<configuration>
  <general>
    <stationeryfolder>" + X(Dir("Stationeries")) + @"</stationeryfolder>
    <logfolder>" + X(Dir("Log")) + @"</logfolder>
    <filecapturefolder>" + X(Dir("Capture")) + @"</filecapturefolder>
    <actionxmlfolder>" + X(Root) + @"</actionxmlfolder>
    <copydefstat>true</copydefstat>
    <migrate-stat>false</migrate-stat>
    <debuglog>true</debuglog>
    <errorlog>true</errorlog>
  </general>
  <folders>
    <folders>" + foldersXml + @"
    </folders>
  </folders>
</configuration>
");
        }

        public string Dir(string name)
        {
            string d = Path.Combine(Root, name);
            Directory.CreateDirectory(d);
            return d;
        }

        public static string X(string s)
        {
            return SecurityElement.Escape(s);
        }

        /// <summary>A watched folder element as the server's config holds it (archive / error subfolders under Root).</summary>
        public string Folder(string name, string actionsXml)
        {
            return @"
      <folder>
        <folderpath>" + X(Dir(name)) + @"</folderpath>
        <errorfolder>" + X(Dir("Error")) + @"</errorfolder>
        <archivefolder>" + X(Dir("Archive")) + @"</archivefolder>
        <enabled>true</enabled>
        <name>" + name + @"</name>
        <afterprocessed>1</afterprocessed>
        <aftererror>1</aftererror>
        <pdffiles>true</pdffiles>
        <actions>" + actionsXml + @"</actions>
      </folder>";
        }

        /// <summary>Starts the service and waits until its remoting status server answers.</summary>
        public void Start()
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono-service",
                "-l:" + LockFile + " -d:" + TestUtil.BinDir + " -m:renteBexServerTest --no-daemon renteBex.SvcHost.exe");
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process = Process.Start(psi);
            if (!TestUtil.WaitFor(() => Process.HasExited || Answers(), 90000) || Process.HasExited)
                throw new InvalidOperationException("the service did not start (remoting on 127.0.0.1:8890 does not answer)");
        }

        public static renteBexServerRemoting Status()
        {
            return (renteBexServerRemoting)Activator.GetObject(typeof(renteBexServerRemoting), Url);
        }

        public static bool Answers()
        {
            try
            {
                Status().GetErrorsCount();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>What the README's stop command does: kill -TERM $(cat lockfile).</summary>
        public void Stop()
        {
            string pid = File.ReadAllText(LockFile).Trim();
            using (Process kill = Process.Start(new ProcessStartInfo("kill", "-TERM " + pid) { UseShellExecute = false }))
                kill.WaitForExit();
        }

        public void Dispose()
        {
            try
            {
                if (Process != null && !Process.HasExited)
                {
                    try { Stop(); } catch { }
                    if (!Process.WaitForExit(15000))
                        Process.Kill();
                    Process.WaitForExit(5000);
                }
            }
            catch
            {
            }
            finally
            {
                if (oldConfig != null)
                    File.WriteAllBytes(configFile, oldConfig);
                else
                    File.Delete(configFile);
            }
        }
    }
}
