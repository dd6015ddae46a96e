/*
 * Checks how VariableSolver expands %NAME% placeholders: set names are replaced without regard to
 * case, unknown names and stray percent signs stay, and characters not allowed in file names or
 * paths are replaced only inside substituted values.
 */
using System;
using NETCommon.Variables;
using Xunit;

namespace renteBex.Tests.NETCommon
{
    public class VariableSolverTests
    {
        [Fact]
        public void Solve_ReplacesKnownNames_KeepsUnknownOnes()
        {
            VariableSolver vs = new VariableSolver(true);
            vs["ORIGNAME"] = "report";
            vs["origext"] = "pdf";
            // ORIGEXT was set as "origext", so the lookup ignores case; %TEMP% and the lone "100%"
            // come through unchanged.
            Assert.Equal("report.pdf in %TEMP% 100%", vs.Solve("%ORIGNAME%.%ORIGEXT% in %TEMP% 100%"));
            Assert.Equal(Environment.MachineName + "/" + Environment.UserName, vs.Solve("%WSNAME%/%NTUSER%"));
        }

        [Fact]
        public void Solve_ReplacesNotAllowedCharacters_OnlyInTheValues()
        {
            VariableSolver vs = new VariableSolver(false);
            vs["ORIGNAME"] = "a/b:c";
            // file name: separators and ':' in the value go; path: they stay, '?' goes
            Assert.Equal(@"x\a_b_c.pdf", vs.Solve(@"x\%ORIGNAME%.pdf", "_", true));
            vs["ORIGNAME"] = @"a\b?";
            Assert.Equal(@"C:\out\a\b_", vs.Solve(@"C:\out\%ORIGNAME%", true, "_", false));
            // without system variables DATE stays a placeholder
            Assert.Equal("%DATE%", vs.Solve("%DATE%"));
        }
    }
}
