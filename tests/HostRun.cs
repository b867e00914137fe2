using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Starts the built host in a fresh process with a command script and a fresh persistent data folder.
/// </summary>
public class HostRun
{
    public string Output;
    public string Errors;
    public string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public HostRun(string userData = null)
    {
        Directory.CreateDirectory(DataPath);
        if (userData != null)
        {
            File.WriteAllText(Path.Combine(DataPath, "UserData.json"), userData);
        }
    }

    public HostRun Run(params string[] commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        info.Environment["PERSISTENT_DATA_PATH"] = DataPath;
        using (Process process = Process.Start(info))
        {
            process.StandardInput.Write(string.Join("\n", commands) + "\n");
            process.StandardInput.Close();
            var errors = process.StandardError.ReadToEndAsync();
            Output = process.StandardOutput.ReadToEnd();
            Errors = errors.Result;
            process.WaitForExit();
        }
        return this;
    }

    public string UserData
    {
        get { return File.ReadAllText(Path.Combine(DataPath, "UserData.json")); }
    }

    /// <summary>
    /// The output of each show command, from 1, each beginning at the Canvas.
    /// </summary>
    public string[] Shows
    {
        get { return Output.Split("Canvas(Clone)"); }
    }

    /// <summary>
    /// The output after the last line that holds the marker.
    /// </summary>
    public string After(string marker)
    {
        return Output.Substring(Output.LastIndexOf(marker, StringComparison.Ordinal));
    }
}
