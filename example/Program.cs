using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Each line holds key names for one frame, or for the number of frames after them; a number alone
// runs frames with no key. The keys are let go between lines.
Scenes.Start();
Engine.Step();
int frame = 1;
Console.WriteLine("Keys: " + string.Join(" ", Enum.GetNames<KeyCode>().Skip(1)) + ". A line such as 'Return', 'DownArrow 30' or '200'.");
Console.WriteLine(Scenes.Status(frame));
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
    int count = 1;
    if (words.Count > 0 && int.TryParse(words[^1], out var number))
    {
        count = number;
        words.RemoveAt(words.Count - 1);
    }
    var names = words.Select(w => Enum.GetNames<KeyCode>().FirstOrDefault(k => k.Equals(w, StringComparison.OrdinalIgnoreCase))).ToList();
    if (names.Contains(null) || count < 1)
    {
        Console.WriteLine("Can't read '" + line + "'.");
        continue;
    }
    var keys = names.Select(Enum.Parse<KeyCode>).ToArray();
    Engine.ReleaseKeys();
    string before = null;
    for (int i = 0; i < count; i++, frame++)
    {
        before = SceneManager.GetActiveScene().name;
        Engine.Step(keys);
    }
    // A scene loaded at the end of the last frame shows once its first frame has run.
    var scene = SceneManager.GetActiveScene().name;
    Console.WriteLine(scene == before ? Scenes.Status(frame) : $"frame {frame} | {scene} | loading");
}
