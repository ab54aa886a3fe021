using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SchoolManagementSystem.Tests
{
    /// <summary>Paths of the repository, and a fresh database made from the shipped schema script.</summary>
    public static class TestDatabase
    {
        public static readonly string Root = FindRoot();

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "start.sh")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        /// <summary>Makes School.db in folder from src/App_Data/Schema.sql.</summary>
        public static void Create(string folder)
        {
            Directory.CreateDirectory(folder);
            var sqlite = Process.Start(new ProcessStartInfo("bash", "-c \"sqlite3 School.db < '" + Path.Combine(Root, "src/App_Data/Schema.sql") + "'\"") { WorkingDirectory = folder, UseShellExecute = false });
            sqlite.WaitForExit();
            Assert.Equal(0, sqlite.ExitCode);
        }

        /// <summary>Points the Models' connection string (|DataDirectory|) at a new, empty database.</summary>
        public static string Fresh()
        {
            string folder = Path.Combine(Path.GetTempPath(), "school-test-" + Path.GetRandomFileName());
            Create(folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            return folder;
        }
    }
}
