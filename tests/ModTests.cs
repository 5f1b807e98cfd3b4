/*
 * Runs the example program in-process and checks its captured console text. Run sends console
 * output to a buffer, then invokes the entry point with the mod's src folder as the first
 * argument. Every Run call shares the static stub state, so the last test calls Run only to load
 * translations and run startup constructors, then sets its own quests.
 */
using QuestExpirationCriticalAlert;
using RimWorld;
using Verse;
using Xunit;

public class ModTests
{
    static string Run(params string[] args)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        // The src path is placed first because the program reads the Keyed folder from args[0].
        System.Reflection.Assembly.Load("example").EntryPoint!.Invoke(null, [args.Prepend(AppContext.BaseDirectory + "../../../../src").ToArray()]);
        return output.ToString();
    }

    [Fact]
    public void CriticalAlertNamesSoonestOfferWithinHoursAndClickOpensIt()
    {
        // Soon expires before Later, so the critical alert names it, and the single click selects
        // it in the Quests tab.
        Assert.Contains("Desc(Soon, 1.5 hours)\nQuests tab shows Soon", Run("Later=1.8", "Soon=1.5"));
        Assert.DoesNotContain("2.5 hours", Run("Beyond=2.5"));
    }

    [Fact]
    public void ReminderRingsOnceAtOneHourLeft()
    {
        var output = Run("--hours", "3", "--reminder", "Soon=2.5");
        Assert.Contains("hour 2\n(bell)", output);
        // Three pieces after splitting mean exactly two bells in the output.
        Assert.Equal(3, output.Split("bell").Length);
    }

    [Fact]
    public void PatchedGameAlertNamesNextOffer()
    {
        Assert.Contains("soon: Next", Run("Next=3", "Soon=1.5"));
        Assert.DoesNotContain("soon: ", Run("Soon=1.5"));
    }

    [Fact]
    public void SettingsShowReminderAboveOneHourOnly()
    {
        Assert.Contains("1.5 hours\n[x] Ring again", Run("--hours", "1.5", "--reminder"));
        Assert.DoesNotContain("Ring", Run("--hours", "1", "--reminder"));
    }

    [Fact]
    public void FilteredOffersRaiseNoAlert()
    {
        Run();
        Quest[] offers = [new(), new() { dismissed = true }, new() { Historical = true }, new() { initiallyAccepted = true }, new() { State = QuestState.Ongoing }, new()];
        // Every offer except the last gets one hour left; the last keeps zero ticks, so only
        // offers[0] should raise the alert.
        foreach (var offer in offers[..^1]) offer.ticksUntilAcceptanceExpiry = 2500;
        foreach (var offer in offers)
        {
            Find.QuestManager.questsInDisplayOrder = [offer];
            Assert.Equal(offer == offers[0], new Alert_QuestExpiresSoonCritical().GetReport().active);
        }
    }
}
