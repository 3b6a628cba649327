// Stand-in for Windows' explorer.exe, which the export starts to show the Downloads folder: it notes the folder it was
// asked to show in the file named by SHELL_LOG (default: <temp>/shell.log). Built as explorer.exe beside GlucoCheck.exe.
using System;
using System.IO;

class Explorer
{
    static void Main(string[] args)
    {
        string log = Environment.GetEnvironmentVariable("SHELL_LOG");
        if (string.IsNullOrEmpty(log)) log = Path.Combine(Path.GetTempPath(), "shell.log");
        File.AppendAllText(log, "explorer " + string.Join(" ", args) + Environment.NewLine);
    }
}
