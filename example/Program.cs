// The start: does Unity's part for the scripts in src/ on typed commands (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Reset has to come before Build, because it clears Host.objects, which the GameObject
// constructors in Build fill.
Host.Reset(640, 1136);
var scene = BattleScene.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    try
    {
        switch (words[0])
        {
            case "set":
                // For example, "set caozuoLingmingdu 3" converts "3" to the field's int type. An
                // unknown field name or a missing word ends in "cannot read".
                var field = typeof(G_V_C).GetField(words[1]) ?? throw new FormatException();
                field.SetValue(null, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
                break;
            case "press": Host.Press(Number(words[1]), Number(words[2])); break;
            case "move": Host.Move(Number(words[1]), Number(words[2])); break;
            case "release": Host.Release(); break;
            case "wait":
                // This runs Math.Round(seconds / 0.02) frames, so "wait 1" steps 50 times and then
                // prints the state.
                Host.Run(Number(words[1]));
                Show();
                break;
            default: throw new FormatException();
        }
    }
    catch (Exception e) when (e is FormatException or IndexOutOfRangeException or InvalidCastException or OverflowException)
    {
        // Only these parse errors are caught, and the loop reads on. Any other exception ends the
        // program.
        Console.WriteLine("cannot read: " + line);
    }
}

float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

void Show()
{
    Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
        "t={0:F2} plane {1} camera {2} isShoot {3} boomV {4} skillSpeed {5} stick ({6:F2}, {7:F2}) light {8}",
        Time.realtimeSinceStartup, scene.plane.transform.position, scene.camera.transform.position, G_V_C.isShoot,
        G_V_C.boomV, G_V_C.skillSpeed, JoyStick.gvc_h, JoyStick.gvc_v, scene.light.GetComponent<SpriteRenderer>().color));
    // Templates taken out by Host.Prefab and inactive objects, such as the hidden notice, are left
    // out.
    Console.WriteLine("  " + string.Join(", ", Host.objects.Where(o => o.activeInHierarchy).Select(o => o.name + " " + o.transform.position)));
}
