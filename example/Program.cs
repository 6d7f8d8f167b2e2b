/*
 * Maps scene names to actions that build the matching scene and call its Run. Main runs the scene
 * named by the first argument.
 */
using System;
using System.Collections.Generic;

/// <summary>The host's part: builds one scene, as Unity would load it, and steps its frames.</summary>
public static class Program
{
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        { "avatar", () => new AvatarScene().Run() },
        { "ball", () => new BallScene().Run() },
        { "code", () => new CodeScene().Run() },
        { "labels", () => new LabelsScene().Run() },
        { "loading", () => new LoadingScene().Run() },
        { "medal", () => new MedalScene().Run() },
        { "music", () => new MusicScene().Run() },
        { "package", () => new PackageScene().Run() },
        { "platform", () => new PlatformScene().Run() },
        { "slider", () => new SliderScene().Run() },
        { "tunnel", () => new TunnelScene().Run() },
    };

    public static int Main(string[] args)
    {
        // With no argument it prints usage and returns 0. An unknown name prints usage and returns
        // 1, and any arguments after the first are ignored.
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
