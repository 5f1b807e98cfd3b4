// Stand-in for RimWorld 1.6: only what the mod calls.
using System;
using System.Collections.Generic;
using RimWorld;
using UnityEngine;

namespace Verse;

public class StaticConstructorOnStartup : Attribute { }
public class ModContentPack { }

public abstract class Mod
{
    public Mod(ModContentPack content) { }
    /// <summary>
    /// This stub returns a new object on every call, where the game caches one instance and loads
    /// its saved values.
    /// </summary>
    public T GetSettings<T>() where T : ModSettings, new() => new T();
    public virtual string SettingsCategory() => "";
    public virtual void DoSettingsWindowContents(Rect inRect) { }
}

public class ModSettings
{
    public virtual void ExposeData() { }
    public void Write() { }
}

public static class Scribe_Values
{
    public static void Look<T>(ref T value, string label, T defaultValue) { }
}

public class Listing_Standard
{
    public static bool Click;
    public void Begin(Rect rect) { }
    public void Label(string label) => Console.WriteLine(label);
    public Rect GetRect(float height) => default;
    public void Gap() { }
    public void End() { }

    public void CheckboxLabeled(string label, ref bool checkOn)
    {
        // Unlike a real click, the static flag flips only the next checkbox drawn and is then
        // cleared.
        checkOn ^= Click;
        Click = false;
        Console.WriteLine((checkOn ? "[x] " : "[ ] ") + label);
    }
}

public static class Widgets
{
    public static float? Drag;
    /// <summary>
    /// Drag replaces the current value when set; roundTo is ignored here, unlike the game.
    /// </summary>
    public static float HorizontalSlider(Rect rect, float value, float min, float max, bool middleAlignment, string label, string leftAlignedLabel, string rightAlignedLabel, float roundTo)
        => Math.Min(max, Math.Max(min, Drag ?? value));
}

public static class GenUI
{
    public static Rect ContractedBy(this Rect rect, float margin) => rect;
}

public struct TaggedString
{
    string text;
    public static implicit operator TaggedString(string text) => new() { text = text };
    public static implicit operator string(TaggedString tagged) => tagged.text;
}

public static class Translator
{
    public static Dictionary<string, string> Keyed = new();

    public static TaggedString Translate(this string key, params object[] args) =>
        Keyed.TryGetValue(key, out var text) ? string.Format(text, args) : $"{key}({string.Join(", ", args)})";
}

public static class ColoredText
{
    public static Color DateTimeColor;
    public static string Colorize(this string text, Color color) => text;
}

public static class Pulser
{
    public static float PulseBrightness(float frequency, float minBrightness) => minBrightness;
}

public static class Find
{
    public static QuestManager QuestManager = new();
    public static MainTabsRoot MainTabsRoot = new();
}
