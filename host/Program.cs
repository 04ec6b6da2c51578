using System;

/// <summary>dotnet run --project host -- [--scene NAME] [--prefs FILE] [--locale EN|CN|RU], then commands on standard input.</summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string scene = "GameScene", prefs = "playerprefs.json";
        var locale = LocaleCode.Default;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--scene") scene = args[i + 1];
            else if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--locale") locale = Enum.Parse<LocaleCode>(args[i + 1]);
        }
        var host = new GameHost(scene, prefs, locale);
        string line;
        while (!host.quit && (line = Console.ReadLine()) != null)
            host.Run(line);
        host.Stop();
    }
}
