// Stands in for the Unity player: builds the three scenes out of the scripts with blank placeholder
// sprites and objects, and runs the frame loop in real time with keys read from the terminal, until
// quit.
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Register()
    {
        Engine.scenes["OpeningScene"] = () => Build(new Opening());
        Engine.scenes["PlayScene"] = () => Build(new Player());
        Engine.scenes["EndingScene"] = () => Build(new Ending());
    }

    // A scene is one object carrying its script; each public Sprite, SpriteRenderer, GameObject and
    // Transform field gets a blank placeholder named after the field (objects start hidden).
    private static MonoBehaviour Build(MonoBehaviour script)
    {
        foreach (var field in script.GetType().GetFields())
        {
            if (typeof(Object).IsAssignableFrom(field.FieldType))
            {
                var placeholder = (Object)System.Activator.CreateInstance(field.FieldType);
                placeholder.name = field.Name;
                field.SetValue(script, placeholder);
            }
        }

        return script;
    }

    public static void Main()
    {
        Register();
        Application.LoadLevel("OpeningScene");
        var clock = Stopwatch.StartNew();
        while (!Engine.quit)
        {
            Thread.Sleep(10);
            // A key read from the terminal counts as held for this frame.
            Input.held.Clear();
            while (System.Console.KeyAvailable)
            {
                var key = System.Console.ReadKey(true).Key;
                if (key == System.ConsoleKey.Spacebar)
                {
                    Input.held.Add(KeyCode.Space);
                }
                else if (System.Enum.TryParse(key.ToString(), out KeyCode code))
                {
                    Input.held.Add(code);
                }
            }

            Engine.Step(clock.Elapsed.TotalSeconds - Engine.time);
        }
    }
}
