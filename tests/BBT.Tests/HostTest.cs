using Android.Host;

namespace BBT.Tests;

// Runs the app from its start through the Android stand-in's host, as `dotnet run --project stubs/AndroidHost` does.
public abstract class HostTest : DbTest
{
    static readonly string DataDir = Path.GetDirectoryName(Environment.GetEnvironmentVariable("HOME")!)!;
    readonly StringWriter output = new StringWriter();
    int read;
    int waited;

    protected AndroidHost Host = null!;

    // A fresh start: no shared preferences nor kept permissions, as after a data wipe; the database tables are emptied by DbTest.
    protected string Start(params string[] words)
    {
        File.Delete(Path.Combine(DataDir, "runtime-permissions.txt"));
        // Once the new host exists, the previous test's threads no longer write the preferences.
        Host = new AndroidHost(typeof(BBT.Droid.BbtApplication).Assembly, output, DataDir);
        var prefs = Path.Combine(DataDir, "shared_prefs");
        foreach (var file in Directory.Exists(prefs) ? Directory.GetFiles(prefs) : Array.Empty<string>())
        {
            File.Delete(file);
        }
        return Boot(words);
    }

    // A later start: what the app stored stays.
    protected string Restart(params string[] words)
    {
        Host = new AndroidHost(typeof(BBT.Droid.BbtApplication).Assembly, output, DataDir);
        return Boot(words);
    }

    string Boot(string[] words)
    {
        Devices.DeviceStandIns.Register(Host);
        Host.Boot(words);
        return Lines();
    }

    // Runs the commands and returns what the host printed meanwhile.
    protected string Run(params string[] commands)
    {
        foreach (var command in commands)
        {
            Host.Execute(command);
        }
        return Lines();
    }

    // Waits for the app's worker threads until the lines printed since the last text waited for hold the text.
    protected string WaitFor(string text, int seconds = 10)
    {
        for (var until = DateTime.Now.AddSeconds(seconds); ; Thread.Sleep(100))
        {
            Host.Execute("wait 0");
            string lines;
            lock (output)
            {
                lines = output.ToString().Substring(waited);
            }
            int at = lines.IndexOf(text, StringComparison.Ordinal);
            if (at >= 0)
            {
                // The line may come while the UI thread is still starting what it names.
                Host.Execute("wait 0");
                waited += at + text.Length;
                return lines;
            }
            if (DateTime.Now > until)
            {
                throw new Xunit.Sdk.XunitException("no \"" + text + "\" in:\n" + lines);
            }
        }
    }

    string Lines()
    {
        lock (output)
        {
            var all = output.ToString();
            var lines = all.Substring(read);
            read = all.Length;
            return lines;
        }
    }
}
