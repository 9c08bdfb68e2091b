// Runs the PelveVia game server's stand-in until killed:
//   dotnet run --project stubs/PelveViaService -- --port 40011
using System;
using System.Globalization;
using System.Threading;

namespace PelveViaService
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = 40011;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--port") port = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
            using (PelveViaServer server = new PelveViaServer(port))
            {
                server.Log = Console.Out;
                Console.WriteLine("PelveVia server stand-in listening on " + server.BaseUrl);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
