/*
 * Copies every embedded manifest resource into a fresh temp folder, runs the extracted setup.cmd
 * there through cmd.exe, and returns its exit code, removing the folder in every case.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

class SfxLauncher
{
    static int Main()
    {
        // The "N" format gives 32 hex digits without hyphens, so each run gets its own folder.
        string tempDir = Path.Combine(Path.GetTempPath(), "obvilix-support-" + Guid.NewGuid().ToString("N"));
        try
        {
            Assembly asm     = Assembly.GetExecutingAssembly();
            Directory.CreateDirectory(tempDir);

            foreach (string res in asm.GetManifestResourceNames())
            {
                // Resource names become file names unchanged, so the script must be embedded as
                // exactly "setup.cmd".
                string outPath = Path.Combine(tempDir, res);
                using (Stream s = asm.GetManifestResourceStream(res))
                using (var fs = new FileStream(outPath, FileMode.Create, FileAccess.Write))
                    s.CopyTo(fs);
            }

            string setup = Path.Combine(tempDir, "setup.cmd");
            if (!File.Exists(setup))
            {
                Console.WriteLine("FEHLER: setup.cmd nicht gefunden.");
                return 1;
            }

            var psi = new ProcessStartInfo();
            psi.FileName         = "cmd.exe";
            // cmd /c strips the outermost quote pair, leaving the path quoted even if it contains
            // spaces.
            psi.Arguments        = "/c \"\"" + setup + "\"\"";
            psi.WorkingDirectory = tempDir;
            psi.UseShellExecute  = false;

            Process proc = Process.Start(psi);
            proc.WaitForExit();
            return proc.ExitCode;
        }
        catch (Exception ex)
        {
            Console.WriteLine("FEHLER: " + ex.Message);
            return 1;
        }
        finally
        {
            // Deletion errors are ignored so cleanup cannot override the returned code.
            try { Directory.Delete(tempDir, true); } catch (Exception) { }
        }
    }
}
