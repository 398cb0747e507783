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
        string reader = Directory.GetFiles(Path.Combine(Tests(), "StandardReaders", "bin"), "StandardReaders.dll", SearchOption.AllDirectories).OrderBy(File.GetLastWriteTimeUtc).Last();
        return Run("dotnet", "\"" + reader + "\" " + string.Join(" ", p_files.Select(f => "\"" + f + "\"")));
    }

    /// <summary>The folder tests/ of the source tree.</summary>
    public static string Tests()
    {
        string tests = Path.GetDirectoryName(new Uri(typeof(StandardReader).Assembly.CodeBase).LocalPath); // not the shadow copy
        while (Path.GetFileName(tests) != "tests")
            tests = Path.GetDirectoryName(tests) ?? throw new DirectoryNotFoundException("tests");
        return tests;
    }

    /// <summary>The lines a program writes to its output, once it has ended.</summary>
    public static string[] Run(string p_program, string p_arguments)
    {
        ProcessStartInfo info = new ProcessStartInfo(p_program, p_arguments)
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
