/*
 * Installs a Windows Installer package and then restarts IxriNixPro from a given folder. It stops
 * any running IxriNixPro processes, runs msiexec on the package from the first argument and waits
 * for it to finish. It then starts IxriNixPro.exe from the directory in the second argument and
 * waits until that program exits.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace InstallRunnerProc
{
    class Program
    {
        static void Main(string[] args)
        {
            // Both arguments are required: args[0] is the package path and args[1] the install
            // directory, so fewer than two arguments throws IndexOutOfRangeException.
            var installerPath = args[0];
            // The /i switch installs the package and /qb shows basic UI, while the quotes keep a
            // path containing spaces as one argument.
            var cmdLine = string.Format("/qb /i \"{0}\"", installerPath);
            KillIxrinix();
            var psi = new ProcessStartInfo("msiexec.exe",cmdLine);
            var proc = new Process { StartInfo = psi };
            proc.Start();
            proc.WaitForExit();
            RelaunchIxrinix(args[1]);
        }

        private static void KillIxrinix()
        {
            try
            {
                foreach (var process in Process.GetProcessesByName("IxriNixPro"))
                {
                    try
                    {
                        // Errors from a single process, such as one that has already exited, are
                        // swallowed, so the remaining matches are still killed.
                        process.Kill();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static void RelaunchIxrinix(string installDir)
        {
            var psi = new ProcessStartInfo(Path.Combine(installDir, "IxriNixPro.exe"));
            psi.WorkingDirectory = installDir;

            var pathVar = Environment.GetEnvironmentVariable("PATH");
            // The directory is appended only when no PATH entry matches it as an exact string, so
            // "C:\App\" and "C:\App" count as different entries.
            if (Array.IndexOf(pathVar.Split(Path.PathSeparator), installDir) < 0)
                Environment.SetEnvironmentVariable("PATH",pathVar + ";" + installDir);

            var proc = new Process { StartInfo = psi };
            proc.Start();
            // Waiting here keeps this program running until the relaunched application exits.
            proc.WaitForExit();
        }
    }
}
