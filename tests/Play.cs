using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game in the host, as the README's start command does, with a fresh save folder.</summary>
static class Play
{
    public static Host Start(string save = null, int seed = 1)
    {
        save = save ?? NewSave();
        return new Host(Host.DefaultDataFolder(), save, 1280, 720, seed);
    }

    public static string NewSave()
    {
        return Path.Combine(Path.GetTempPath(), "pelvevia-test-" + Guid.NewGuid().ToString("N"));
    }

    /// <summary>Starts and waits through the logo and Loading to the home screen.</summary>
    public static Host Home(string save = null, int seed = 1)
    {
        var host = Start(save, seed);
        host.Wait(8);
        return host;
    }
}
