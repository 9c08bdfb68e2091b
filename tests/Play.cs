using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using PelveViaService;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game in the host, as the README's start command does, with a fresh save folder.</summary>
static class Play
{
    /// <summary>Starts the game; with a server, the game's settings point at it.</summary>
    public static Host Start(string save = null, int seed = 1, PelveViaServer server = null)
    {
        var host = new Host(Host.DefaultDataFolder(), save ?? NewSave(), 1280, 720, seed);
        if (server != null) PelveViaServiceAPI.Instance.port = server.Port.ToString();
        return host;
    }

    public static string NewSave()
    {
        return Path.Combine(Path.GetTempPath(), "pelvevia-test-" + Guid.NewGuid().ToString("N"));
    }

    /// <summary>Starts and waits through the logo and Loading to the home screen.</summary>
    public static Host Home(string save = null, int seed = 1, PelveViaServer server = null)
    {
        var host = Start(save, seed, server);
        host.Wait(8);
        return host;
    }

    /// <summary>The game server's stand-in on a free port of this machine.</summary>
    public static PelveViaServer Server()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return new PelveViaServer(port);
    }
}
