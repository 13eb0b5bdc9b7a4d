/*
 * Reads host commands from standard input until it ends. Each line is a non-negative number of
 * seconds followed by optional key names. Invalid lines print an error; valid ones run that many
 * frames with the keys held and print Scene.Status.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The host: each line "SECONDS [KEY ...]" holds those keys for that long, then one status line is printed.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
FrameLoop.Start(Scene.Build);
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || !float.TryParse(words[0], out var seconds) || seconds < 0)
    {
        Console.WriteLine($"not a number of seconds: '{words.FirstOrDefault()}'");
        continue;
    }
    // Words that do not start with a letter are rejected first, because Enum.TryParse also accepts
    // numbers such as 7 as key values.
    var unknown = words.Skip(1).Where(w => !char.IsLetter(w[0]) || !Enum.TryParse(w, true, out KeyCode _)).ToList();
    if (unknown.Count > 0)
    {
        Console.WriteLine($"unknown key: {string.Join(" ", unknown)}");
        continue;
    }
    FrameLoop.Run(seconds, words.Skip(1).Select(w => Enum.Parse<KeyCode>(w, true)).ToArray());
    Console.WriteLine(Scene.current.Status());
}
