// The engine's host part: starts the game with a data folder, and carries out the player's commands
// (tap, press, key, slide, wait, show), one a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>A fresh start of the game, as a new process: the scripts' and the engine's static
    /// fields go back to their first values, the prefs are read from the data folder, and Splash loads.</summary>
    public static void Start(string dataFolder)
    {
        foreach (var type in new[] { typeof(Plus), typeof(GameObject) }.SelectMany(t => t.Assembly.GetTypes()))
        {
            if (type.ContainsGenericParameters || type.Name.StartsWith('<'))
                continue;
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsLiteral && !field.IsInitOnly)
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            if (type.TypeInitializer is null)
                continue;
            // Reflection runs a type initializer only once; a call emitted into a method runs it again.
            var rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
            var il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
        Directory.CreateDirectory(dataFolder);
        Application.persistentDataPath = Path.GetFullPath(dataFolder);
        PlayerPrefs.Load();
        Scenes.Register();
        SceneManager.LoadScene("Splash");
    }

    public static void Stop() => PlayerPrefs.Save();

    public static void Run(string line)
    {
        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "tap":
                var button = Find(words[1], o => o.GetComponent<Collider2D>() is not null);
                if (button is null)
                    Console.WriteLine("no active button " + words[1]);
                else
                    Input.Tap(new Vector2(button.transform.position.x, button.transform.position.y));
                break;
            case "press":
                Press(words[1], words.ElementAtOrDefault(2));
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "slide":
                var slider = Find(words[1], o => o.GetComponent<Slider>() is not null)?.GetComponent<Slider>();
                if (slider is not null && slider.enabled)
                    slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "wait":
                for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / SceneManager.frameStep);
                     frames > 0 && !Application.hasQuit; frames--)
                    SceneManager.RunFrame();
                return;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        // A scene that this frame loaded draws its first frame before the player can act on it.
        if (SceneManager.RunFrame())
            SceneManager.RunFrame();
    }

    static GameObject Find(string name, Func<GameObject, bool> holds) =>
        SceneManager.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && holds(o));

    /// <summary>What a UI button does: calls a public method of the scene's active component of that type.</summary>
    static void Press(string typeAndMethod, string argument)
    {
        // Only the store completes a purchase; a button never does.
        if (typeAndMethod is "IAP_Manager.ProcessPurchase" or "IAP_Manager.SaveToprefs")
        {
            Console.WriteLine("refused: only the store completes a purchase");
            return;
        }
        var names = typeAndMethod.Split('.');
        var type = typeof(Plus).Assembly.GetType(names[0]);
        var component = SceneManager.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).FirstOrDefault(c => c is not null);
        if (component is null)
        {
            Console.WriteLine("no active " + names[0]);
            return;
        }
        var method = type.GetMethod(names[1]);
        var arguments = method.GetParameters().Select(p => p.ParameterType == typeof(GameObject)
            ? Find(argument, o => true)
            : Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        if (method.Invoke(method.IsStatic ? null : component, arguments) is IEnumerator routine)
            ((MonoBehaviour)component).StartCoroutine(routine);
    }

    /// <summary>Prints the scene, then each active object that shows something: its sprite, text or
    /// slider value, whether it is a button, and its scale where that is not 1.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.activeScene);
        foreach (var o in SceneManager.objects.Where(o => o.activeInHierarchy))
        {
            var parts = new List<string>();
            var image = o.GetComponent<Image>();
            if (image is not null && image.enabled && image.sprite is not null)
                parts.Add("sprite " + image.sprite.name);
            var sprite = o.GetComponent<SpriteRenderer>()?.sprite;
            if (sprite is not null)
                parts.Add("sprite " + sprite.name);
            var text = o.GetComponent<Text>();
            if (text is not null)
                parts.Add($"text \"{text.text}\"");
            var slider = o.GetComponent<Slider>();
            if (slider is not null)
                parts.Add(FormattableString.Invariant($"slider {slider.value}") + (slider.enabled ? "" : " locked"));
            if (o.GetComponent<Collider2D>() is not null)
                parts.Add("button");
            var scale = o.transform.localScale;
            if (scale.x != 1 || scale.y != 1 || scale.z != 1)
                parts.Add(FormattableString.Invariant($"scale {scale.x} {scale.y}"));
            if (parts.Count > 0)
                Console.WriteLine($"{o.name}: {string.Join(", ", parts)}");
        }
    }
}
