// The host's part: makes the level, loads the plugin, and turns typed lines into frames of 1/60 s.
using UnityEngine;
using UnityEngine.AddressableAssets;

var keys = new Dictionary<char, KeyCode> { ['p'] = KeyCode.P, ['/'] = KeyCode.Slash, ['='] = KeyCode.Equals, ['-'] = KeyCode.Minus };
new GameObject("Player");
Addressables.Assets["Assets/Prefabs/Attacks and Projectiles/Landmine.prefab"] = new GameObject("Landmine");
new GameObject("UltraMines").AddComponent<UltraMine.UltraMines>();

string line;
while ((line = Console.ReadLine()) != null)
{
    // A line "wait N" runs N seconds of frames (wait 3 gives 180). Any other line runs two frames,
    // one with the keys and then one with none, so each typed key is pressed and let go.
    var frames = line.StartsWith("wait ") ? int.Parse(line[5..]) * 60 : 2;
    for (var i = 0; i < frames; i++)
        Engine.Frame(1 / 60f, i == 0 ? line.Where(keys.ContainsKey).Select(c => keys[c]).ToArray() : []);
    var mines = Engine.Scene.Where(o => o.name == "Landmine(Clone)").ToList();
    Console.WriteLine($"{mines.Count} mines" + (mines.Count > 0 ? $", newest at {mines[^1].transform.position}" : ""));
}
