using System;
using System.Collections.Generic;

/// <summary>The host's part: builds one scene, as Unity would load it, and steps its frames.</summary>
public static class Program
{
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        { "loading", () => new LoadingScene().Run() },
        { "tunnel", () => new TunnelScene().Run() },
        { "avatar", () => new AvatarScene().Run() },
        { "code", () => new CodeScene().Run() },
        { "medal", () => new MedalScene().Run() },
        { "music", () => new MusicScene().Run() },
        { "package", () => new PackageScene().Run() },
    };

    public static int Main(string[] args)
    {
        if (args.Length == 0 || !scenes.ContainsKey(args[0]))
        {
            Console.WriteLine("usage: dotnet run --project example -- <scene>");
            Console.WriteLine("scenes: " + string.Join(", ", scenes.Keys));
            return args.Length == 0 ? 0 : 1;
        }
        scenes[args[0]]();
        return 0;
    }
}
