using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Diagnostics;
using System.Windows;

namespace VelmeDor
{
    public class Program
    {
        [STAThread]
        public static void Main()
        {
            try
            {
                string baseDir = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "MelroRen"
                );

                // Close running instances
                foreach (string name in new[] { "MelroRenLauncher", "CalmeRioLauncher", "MelroRen", "CalmeRio" })
                {
                    foreach (Process p in Process.GetProcessesByName(name))
                    {
                        try { p.Kill(); p.WaitForExit(3000); } catch { }
                    }
                }

                // Extract assets zip
                using (Stream zs = Assembly.GetExecutingAssembly().GetManifestResourceStream("MelroRen.zip"))
                {
                    if (zs == null)
                    {
                        ShowError("Kurulum paketi bulunamadı!");
                        return;
                    }
                    // Extract files and preserve directory structure
                    using (ZipArchive archive = new ZipArchive(zs))
                    {
                        foreach (ZipArchiveEntry entry in archive.Entries)
                        {
                            string destinationPath = Path.Combine(baseDir, entry.FullName);

                            // Create directories if they don't exist
                            if (string.IsNullOrEmpty(entry.Name))
                            {
                                Directory.CreateDirectory(destinationPath);
                            }
                            else
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                                entry.ExtractToFile(destinationPath, overwrite: true);
                            }
                        }
                    }
                }

                // Create desktop shortcut
                string launcherPath = Path.Combine(baseDir, "MelroRenLauncher.exe");
                string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                string shortcutPath = Path.Combine(desktop, "MelroRen.lnk");

                // Remove the old CalmeRio shortcut if present
                string oldShortcut = Path.Combine(desktop, "CalmeRio.lnk");
                try { if (File.Exists(oldShortcut)) File.Delete(oldShortcut); } catch { }

                try
                {
                    Type wsType = Type.GetTypeFromProgID("WScript.Shell");
                    if (wsType != null)
                    {
                        dynamic shell = Activator.CreateInstance(wsType);
                        if (shell != null)
                        {
                            dynamic shortcut = shell.CreateShortcut(shortcutPath);
                            shortcut.TargetPath = launcherPath;
                            shortcut.WorkingDirectory = baseDir;
                            shortcut.Description = "MelroRen MMORPG Launcher";
                            shortcut.Save();
                        }
                    }
                }
                catch { }

                // Launch
                if (File.Exists(launcherPath))
                {
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = launcherPath,
                        WorkingDirectory = baseDir,
                        UseShellExecute = true
                    });
                }
            }
            catch (Exception ex)
            {
                ShowError("Kurulum sırasında hata oluştu: " + ex.Message);
            }
        }

        // Error dialog; apart from Main so Main starts where WPF is absent
        private static void ShowError(string message)
        {
            MessageBox.Show(message, "MelroRen Setup", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
