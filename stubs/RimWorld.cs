// Stand-in for RimWorld 1.6: only what the mod calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Verse;

namespace RimWorld;

public enum QuestState { NotYetAccepted, Ongoing }
public enum AlertPriority { High }

public class Quest
{
    public string name;
    public bool dismissed, Historical, initiallyAccepted;
    public QuestState State;
    public int ticksUntilAcceptanceExpiry;
}

public class QuestManager
{
    public List<Quest> questsInDisplayOrder = new();
}

public static class GenDate
{
    public const int TicksPerHour = 2500, TicksPerDay = 60000;
    /// <summary>
    /// This stub ignores all four flags and always writes a count of hours, where the game also
    /// formats larger units such as days.
    /// </summary>
    public static string ToStringTicksToPeriod(this int ticks, bool allowSeconds, bool shortForm, bool canUseDecimals, bool allowYears) => ticks / (float)TicksPerHour + " hours";
}

public struct AlertReport
{
    public bool active;
    public static implicit operator AlertReport(bool active) => new() { active = active };
}

public abstract class Alert
{
    public AlertPriority defaultPriority;
    protected virtual Color BGColor => default;
    protected virtual void OnClick() { }
    public void Click() => OnClick();
    public abstract string GetLabel();
    public virtual TaggedString GetExplanation() => "";
    public abstract AlertReport GetReport();
    public virtual void Notify_Started() { }
}

public abstract class Alert_Critical : Alert
{
    /// <summary>
    /// This stub prints a marker where the game plays a sound.
    /// </summary>
    public override void Notify_Started() => Console.WriteLine("(bell)");
}

public class Alert_QuestExpiresSoon : Alert
{
    Quest QuestExpiring
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Find.QuestManager.questsInDisplayOrder.FirstOrDefault(q => q.ticksUntilAcceptanceExpiry > 0);
    }

    public override string GetLabel() => "Quest expires soon: " + QuestExpiring.name;
    public override AlertReport GetReport() => QuestExpiring != null;
}

public class MainTabsRoot
{
    public MainButtonDef OpenTab;
    public void SetCurrentTab(MainButtonDef tab) => OpenTab = tab;
}

public class MainButtonDef
{
    public MainTabWindow_Quests TabWindow = new();
}

public static class MainButtonDefOf
{
    public static MainButtonDef Quests = new();
}

public class MainTabWindow_Quests
{
    public Quest selected;
    public void Select(Quest quest) => selected = quest;
}
