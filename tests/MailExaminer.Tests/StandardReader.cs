using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>Reads .vcf and .ics files with standard readers (FolkerKinzel.VCards, Ical.Net in tests/StandardReaders, run on .NET).</summary>
static class StandardReader
{
    /// <summary>One line per card or event found in the files, in their order; "ERROR ..." for a file that does not parse.</summary>
    public static string[] Read(params string[] p_files)
    {
        string tests = Path.GetDirectoryName(new Uri(typeof(StandardReader).Assembly.CodeBase).LocalPath); // not the shadow copy
        while (Path.GetFileName(tests) != "tests")
            tests = Path.GetDirectoryName(tests) ?? throw new DirectoryNotFoundException("tests");
        string reader = Directory.GetFiles(Path.Combine(tests, "StandardReaders", "bin"), "StandardReaders.dll", SearchOption.AllDirectories).OrderBy(File.GetLastWriteTimeUtc).Last();
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + reader + "\" " + string.Join(" ", p_files.Select(f => "\"" + f + "\"")))
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        };
        using (Process process = Process.Start(info))
        {
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
        }
    }
}
