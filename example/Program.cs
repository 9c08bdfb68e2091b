// Starts the game in the host and carries out commands typed or piped in, one a line.
// Options: --data <folder> (Resources and StreamingAssets; src/ by default), --save <folder> (the persistent
// data: saves and PlayerPrefs), --screen <width>x<height> (1280x720), --seed <n> (random seed).
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Host.DefaultDataFolder();
        string save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PelveVia");
        int width = 1280, height = 720, seed = Environment.TickCount;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data": data = args[i + 1]; break;
                case "--save": save = args[i + 1]; break;
                case "--seed": seed = int.Parse(args[i + 1]); break;
                case "--screen":
                    var wh = args[i + 1].Split('x');
                    width = int.Parse(wh[0]);
                    height = int.Parse(wh[1]);
                    break;
                default:
                    Console.Error.WriteLine("options: --data <folder> --save <folder> --screen <w>x<h> --seed <n>");
                    return 2;
            }
        }
        var host = new Host(data, save, width, height, seed);
        Console.WriteLine("commands: " + Host.Commands);
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!host.Run(line, Console.Out)) break;
        return 0;
    }
}
