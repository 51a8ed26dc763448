/*
 * Runs built executables under mono and checks what they print or log. Each logging test copies
 * the example and library into its own temporary folder, with an optional app.config, and runs the
 * example there. It then compares that folder's log for today, with timestamps removed, against
 * lines built from the levels and messages. An unset level must leave error-only output and a
 * created app.config.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class JobTests
    {
        static readonly string Built = AppDomain.CurrentDomain.BaseDirectory;

        // Runs an exe under mono, as the README does, and returns all it and its children printed.
        static string Mono(string exe, params string[] args)
        {
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (Process p = Process.Start(start))
            {
                // Output is read to the end before waiting, so a child that fills the pipe buffer
                // cannot block both processes.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void UninstallAsksWindowsInstallerToRemoveTheProductWithReducedUI()
        {
            string output = Mono(Path.Combine(Built, "UnInstallexe.exe"));
            Assert.Contains("remove product {6508F053-A0AF-4026-9B71-5E822710CEB1}, reduced UI", output);
        }

        // A fresh folder holding the example and the library, so each run reads the level anew.
        static string ExampleFolder(string loglevel)
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call gets a distinct
            // folder.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string file in new[] { "LogExample.exe", "ComputereMonitor.dll" })
                File.Copy(Path.Combine(Built, file), Path.Combine(dir, file));
            // Null writes no app.config at all, while an empty string writes one with an empty
            // value.
            if (loglevel != null)
                File.WriteAllText(Path.Combine(dir, "app.config"),
                    "<configuration><appSettings><add key=\"loglevel\" value=\"" + loglevel + "\" /></appSettings></configuration>");
            return dir;
        }

        // The day's log lines with their timestamp checked and taken off.
        static string[] Logged(string dir)
        {
            string log = Path.Combine(dir, "log", "LogService" + DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            // Only a leading timestamp such as "[2024-01-31 09:05:07.123]" is stripped; a line
            // without it stays whole and fails the comparison.
            return File.ReadAllLines(log)
                .Select(l => Regex.Replace(l, @"^\[\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}\]", ""))
                .ToArray();
        }

        static string[] Expected(string levels, params string[] msgs)
        {
            // Lines are grouped by message in the example's loop order: ("Error Info", "one",
            // "two") gives "Error Main:one", "Info Main:one", "Error Main:two", "Info Main:two".
            return msgs.SelectMany(m => levels.Split(' ').Select(l => l + " Main:" + m)).ToArray();
        }

        [Theory]
        [InlineData(null, "Error")]
        [InlineData("Info", "Error Info")]
        [InlineData("debug", "Error Info Debug")]
        [InlineData("", "Error")]
        public void LoglevelChoosesTheLinesWritten(string loglevel, string written)
        {
            string dir = ExampleFolder(loglevel);
            Mono(Path.Combine(dir, "LogExample.exe"), "one", "two");
            Assert.Equal(Expected(written, "one", "two"), Logged(dir));
            if (loglevel == null)
                Assert.Contains("<add key=\"loglevel\" value=\"error\" />", File.ReadAllText(Path.Combine(dir, "app.config")));
        }

        [Fact]
        public void ASecondRunAppendsToTheDaysLog()
        {
            string dir = ExampleFolder("debug");
            Mono(Path.Combine(dir, "LogExample.exe"), "one");
            Mono(Path.Combine(dir, "LogExample.exe"), "two");
            // Both runs write to the same folder, so lines from the first run must still come
            // before those from the second.
            Assert.Equal(Expected("Error Info Debug", "one", "two"), Logged(dir));
        }
    }
}
