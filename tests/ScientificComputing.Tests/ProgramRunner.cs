using System;
using System.Diagnostics;
using System.IO;

namespace ScientificComputing.Tests
{
    /// <summary>
    /// Runs the project's programs as processes, from their own build output, as a user runs them.
    /// </summary>
    public static class ProgramRunner
    {
        public static string RepoRoot
        {
            get
            {
                var dir = new DirectoryInfo(AppContext.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "ScientificComputing.sln")))
                    dir = dir.Parent;
                return dir.FullName;
            }
        }

        /// <summary>The build output of a project, in the configuration these tests were built in.</summary>
        public static string OutputOf(string projectFolder)
        {
            string configuration = new DirectoryInfo(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory)).Parent.Name;
            return Path.Combine(RepoRoot, projectFolder, "bin", configuration, "net10.0");
        }

        public static string NewTempFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "sc-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        public static (int ExitCode, string Output) Run(string dllPath, string workingDirectory, params string[] args) =>
            RunUnderCulture(null, dllPath, workingDirectory, args);

        /// <summary>Runs a program with the given culture (LC_ALL), as on a machine set up for it.</summary>
        public static (int ExitCode, string Output) RunUnderCulture(string culture, string dllPath, string workingDirectory, params string[] args)
        {
            var startInfo = new ProcessStartInfo("dotnet") { WorkingDirectory = workingDirectory, RedirectStandardOutput = true, RedirectStandardError = true };
            if (culture != null)
                startInfo.Environment["LC_ALL"] = culture;
            startInfo.ArgumentList.Add(dllPath);
            foreach (string arg in args)
                startInfo.ArgumentList.Add(arg);
            // keeps the uploader's application folder inside the test's own folder
            startInfo.Environment["XDG_CONFIG_HOME"] = Directory.CreateDirectory(Path.Combine(workingDirectory, "config")).FullName;
            using (var process = Process.Start(startInfo))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output + error.Result);
            }
        }
    }
}
