/*
 * Tests NETCommon's file-name helpers and command-line parsing: picking an unused path, replacing
 * disallowed characters in file-name and path modes, moving a path below another root, and reading
 * options.
 */
using System.IO;
using NETCommon.App;
using NETCommon.Shell;
using Xunit;

namespace renteBex.Tests.NETCommon
{
    public class ShellTests
    {
        [Fact]
        public void GetUniquePath_SkipsTakenNames()
        {
            string dir = TestUtil.NewTempDir();
            string path = Path.Combine(dir, "a.pdf");
            // A free name is returned unchanged.
            Assert.Equal(path, FileName.GetUniquePath(path));
            File.WriteAllText(path, "");
            File.WriteAllText(Path.Combine(dir, "a (1).pdf"), "");
            // With "a.pdf" and "a (1).pdf" taken, the next free number is 2.
            Assert.Equal(Path.Combine(dir, "a (2).pdf"), FileName.GetUniquePath(path, 5));
            // With a limit of 1 the test only expects some unused name other than the original.
            string last = FileName.GetUniquePath(path, 1);
            Assert.False(File.Exists(last));
            Assert.NotEqual(path, last);
        }

        [Fact]
        public void ReplaceNotAllowed_FileNameAndPathModes()
        {
            Assert.Equal("a_b_c_d_e", FileName.ReplaceNotAllowed("a\\b/c:d*e", "_", true));
            // In path mode separators and the drive colon stay; only "?" is replaced.
            Assert.Equal(@"C:\x/y_", FileName.ReplaceNotAllowed("C:\\x/y?", "_", false));
            Assert.Equal("ab", FileName.ReplaceNotAllowed("a|b", "", true));
        }

        [Fact]
        public void ChangeFolderOfFile_KeepsSubfolderBelowTheRoot()
        {
            string inRoot = Path.Combine(TestUtil.NewTempDir(), "in");
            string arch = Path.Combine(TestUtil.NewTempDir(), "arch");
            string file = Path.Combine(Path.Combine(inRoot, "sub"), "x.pdf");
            Assert.Equal(Path.Combine(Path.Combine(arch, "sub"), "x.pdf"), FileName.ChangeFolderOfFile(file, inRoot + Path.DirectorySeparatorChar, arch));
            // A file outside the given root keeps only its file name under the new folder.
            Assert.Equal(Path.Combine(arch, "x.pdf"), FileName.ChangeFolderOfFile(file, Path.Combine(inRoot, "other"), arch));
        }

        [Fact]
        public void CommandLine_ReadsTheClientsOptions()
        {
            // Options start with "/", "-" or "--" and take a value after "=" or ":"; "reset"
            // without a prefix is no option, and the non-numeric "x" makes GetInt32 return its
            // default 0.
            CommandLine cl = new CommandLine(new[] { "/Service", "-configfile=/tmp/a b.xml", "--configreadonly:1", "reset", "/n=x" });
            Assert.True(cl.IsOptionExists("service"));
            Assert.False(cl.IsOptionExists("reset"));
            Assert.Equal("/tmp/a b.xml", cl.GetString("configfile", ""));
            Assert.Equal(1, cl.GetInt32("configreadonly", 0));
            Assert.Equal(0, cl.GetInt32("n", 0));
            Assert.Equal("d", cl.GetString("missing", "d"));
        }
    }
}
