using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: `menu` or `mission` loads that scene, then standard input drives it a command a line
/// (see README) until it ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Load(args.Length > 0 && args[0] == "mission" ? 2 : 1);
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line.Trim());
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    static void Run(string line)
    {
        string[] words = line.Split(' ', 2);
        string value = words.Length > 1 ? words[1] : null;
        if (line == "" || line.StartsWith("#"))
            return;
        if (words[0] == "press")
            Host.Press(Enum.Parse<KeyCode>(value));
        else if (words[0] == "wait")
            Host.Run(float.Parse(value, CultureInfo.InvariantCulture));
        else if (words[0] == "show")
            Show();
        else
            Act(words[0].Split('.'), value);
    }

    // On the scene's live component of that type: calls the public method with the value, as a button's
    // On Click does, or sets the public field, as the inspector does.
    static void Act(string[] typeAndMember, string value)
    {
        Type type = typeof(GameController).Assembly.GetType(typeAndMember[0]) ?? typeof(AdsManager).Assembly.GetType(typeAndMember[0])
            ?? throw new ArgumentException("no type " + typeAndMember[0]);
        var target = UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no live " + type.Name + " in the scene");
        var method = type.GetMethod(typeAndMember[1]);
        if (method != null)
        {
            var parameters = method.GetParameters();
            object result = method.Invoke(target, parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
            if (method.ReturnType != typeof(void))
                Console.WriteLine(result);
        }
        else
        {
            var field = type.GetField(typeAndMember[1]) ?? throw new ArgumentException("no public " + typeAndMember[1] + " on " + type.Name);
            field.SetValue(target, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
        }
    }

    // What the screen shows: each fully visible CanvasGroup, then each active Text.
    static void Show()
    {
        foreach (var group in UnityEngine.Object.FindObjectsOfType<CanvasGroup>())
            if (group.alpha == 1)
                Console.WriteLine("[" + group.gameObject.name + "]");
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine(text.gameObject.name + ": " + text.text);
    }
}
