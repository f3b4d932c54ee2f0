using System;
using System.Globalization;
using UnityEngine;

/// The start: builds the scene, opens the activities window, then reads
/// "click PATH", "type TEXT", "wait SECONDS" and "quit", printing the screen after each.
/// The first argument, when given, is the channel (kMyGame, kWide, kWideA, kKoreaOneStore, kKoreaGoogle).
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            GameSetting.CHANNEL_TYPE = (Define.Channel_Type)Enum.Parse(typeof(Define.Channel_Type), args[0]);
        }
        Scene.build();
        Engine_host.frame();
        Console.Write(Engine_host.screen());

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "click":
                    if (!Engine_host.click(argument))
                    {
                        Console.WriteLine("no active object at " + argument);
                    }
                    break;
                case "type":
                    if (!Scene.type(argument))
                    {
                        Console.WriteLine("the redeem field is not on screen");
                    }
                    break;
                case "wait":
                    Engine_host.run(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine("commands: click PATH, type TEXT, wait SECONDS, quit");
                    continue;
            }
            Engine_host.run(2 * Engine_host.frame_seconds);
            Console.WriteLine("--- " + Engine_host.time.ToString("0.0", CultureInfo.InvariantCulture) + " s");
            Console.Write(Engine_host.screen());
        }
    }
}
