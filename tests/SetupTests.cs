using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace VelmeDor.Tests
{
    public class SetupTests
    {
        // Runs Setup.exe under Mono with a fresh home; returns what it and the launcher print
        private static string RunSetup(string home)
        {
            var start = new ProcessStartInfo("mono", Path.Combine(AppContext.BaseDirectory, "Setup.exe")) { RedirectStandardOutput = true };
            start.Environment["HOME"] = home;
            start.Environment["XDG_DATA_HOME"] = Path.Combine(home, "data");
            using (Process setup = Process.Start(start))
            {
                string output = setup.StandardOutput.ReadToEnd();
                setup.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void InstallsOverStaleLauncherAndStartsIt()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            string baseDir = Path.Combine(home, "data", "MelroRen");
            string launcher = Path.Combine(baseDir, "MelroRenLauncher.exe");
            Directory.CreateDirectory(baseDir);
            File.WriteAllText(launcher, "stale");

            string output = RunSetup(home);

            Assert.NotEqual("stale", File.ReadAllText(launcher));
            Assert.Contains("started in " + baseDir, output);
        }

        [Fact]
        public void ClosesOldGameAndRemovesOldShortcut()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            string oldShortcut = Path.Combine(home, "Desktop", "CalmeRio.lnk");
            Directory.CreateDirectory(Path.GetDirectoryName(oldShortcut));
            File.WriteAllText(oldShortcut, "");
            string game = Path.Combine(home, "CalmeRio");
            File.Copy("/bin/sleep", game);

            using (Process running = Process.Start(game, "60"))
            {
                RunSetup(home);
                Assert.True(running.WaitForExit(5000));
            }
            Assert.False(File.Exists(oldShortcut));
        }
    }
}
