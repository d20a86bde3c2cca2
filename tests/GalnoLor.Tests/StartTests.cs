/*
 * Starts the host as a separate dotnet process with a fresh temporary data folder, sends "quit" on
 * its input and reads all it prints. The test then checks the exit code, the printed login page
 * and the Login.db3 file the host created, and the folder is deleted in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace GalnoLor.Tests
{
    /// <summary>The program's start as the README gives it: the host, run with a data folder of its own.</summary>
    public class StartTests
    {
        [Fact]
        public void TheHostStartsTheAppOnItsLoginPageWithItsSettingsInTheDataFolder()
        {
            // The host is built beside the tests (bin/CONFIGURATION/net10.0) as part of the solution.
            var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            // The search walks up from the test output folder until it finds GalnoLor.sln; if none
            // is found, Parent becomes null and the loop throws.
            var root = output;
            while (!File.Exists(Path.Combine(root.FullName, "GalnoLor.sln"))) root = root.Parent;
            // The host path reuses the configuration and framework folder names of the test
            // output.
            string host = Path.Combine(root.FullName, "host", "bin", output.Parent.Name, output.Name, "GalnoLor.Host.dll");
            string data = Directory.CreateTempSubdirectory().FullName;
            try
            {
                var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
                {
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                };
                start.ArgumentList.Add(host);
                start.ArgumentList.Add("--data");
                start.ArgumentList.Add(data);
                using (var process = Process.Start(start))
                {
                    // Quit is written before reading, so the host can exit and ReadToEnd can
                    // return.
                    process.StandardInput.WriteLine("quit");
                    string shown = process.StandardOutput.ReadToEnd();
                    Assert.True(process.WaitForExit(60000));
                    Assert.Equal(0, process.ExitCode);
                    Assert.Contains("== LoginPage ==", shown);
                    Assert.Contains("txtUserName Entry \"demo\"", shown);
                    Assert.True(File.Exists(Path.Combine(data, "Login.db3")));
                }
            }
            finally
            {
                Directory.Delete(data, true);
            }
        }
    }
}
