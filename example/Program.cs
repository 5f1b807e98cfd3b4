// Does the game's part for the mod.
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using QuestExpirationCriticalAlert;
using RimWorld;
using Verse;

// Each Keyed XML file under the folder given as the first argument fills the stub Translator, so
// Translate returns the mod's English text rather than the key with its arguments.
foreach (var file in Directory.GetFiles(args[0] + "/Languages/English/Keyed"))
    foreach (var entry in XElement.Load(file).Elements()) Translator.Keyed[entry.Name.LocalName] = entry.Value;
// The game's own alert class is added so it is created and polled beside the mod's alerts.
var types = typeof(QECA_Settings).Assembly.GetTypes().Append(typeof(Alert_QuestExpiresSoon));
// One instance of each concrete subclass of T, with the arguments in with passed to its
// constructor.
T[] Make<T>(params object[] with) => types.Where(t => t.IsSubclassOf(typeof(T)) && !t.IsAbstract).Select(t => (T)Activator.CreateInstance(t, with)!).ToArray();
var mods = Make<Mod>(new ModContentPack());
// Order matters: mods are built first, then startup static constructors run, and alerts are
// created only after that.
foreach (var t in types.Where(t => t.IsDefined(typeof(StaticConstructorOnStartup), false))) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
var alerts = Make<Alert>();

// The check is hours > 0 rather than >= 0 because index 0 is always the folder path; "--hours 3"
// makes every slider return 3.
var hours = Array.IndexOf(args, "--hours");
Widgets.Drag = hours > 0 ? float.Parse(args[hours + 1]) : null;
Listing_Standard.Click = args.Contains("--reminder");
foreach (var mod in mods)
{
    Console.WriteLine("== " + mod.SettingsCategory());
    // The window is drawn twice because the checkbox click is used up in the first draw, so the
    // second draw shows the settled state.
    mod.DoSettingsWindowContents(default);
    mod.DoSettingsWindowContents(default);
}

// Each "name=hours" argument becomes an offer; "Soon=1.5" gives 1.5 × 2500 = 3750 ticks.
var quests = (Find.QuestManager = new()).questsInDisplayOrder;
foreach (var offer in args.Where(a => a.Contains('=')).Select(a => a.Split('=')))
    quests.Add(new() { name = offer[0], ticksUntilAcceptanceExpiry = (int)(float.Parse(offer[1]) * GenDate.TicksPerHour) });
Alert[] active = [];
var clicks = 0;
// Each pass stands for one game hour, and the loop ends once no offer has ticks left.
for (var hour = 0; quests.Any(q => q.ticksUntilAcceptanceExpiry > 0); hour++)
{
    Console.WriteLine("-- hour " + hour);
    var wasActive = active;
    active = alerts.Where(a => a.GetReport().active).ToArray();
    foreach (var alert in active)
    {
        // The start hook fires only in the hour an alert turns active, not while it stays active.
        if (!wasActive.Contains(alert)) alert.Notify_Started();
        Console.WriteLine(alert.GetLabel() + " " + alert.GetExplanation());
        // Only the first critical alert of the whole run is clicked, because clicks++ compares
        // before it increments.
        if (alert is Alert_Critical && clicks++ == 0)
        {
            alert.Click();
            Console.WriteLine("Quests tab shows " + Find.MainTabsRoot.OpenTab?.TabWindow.selected?.name);
        }
    }
    quests.ForEach(q => q.ticksUntilAcceptanceExpiry -= GenDate.TicksPerHour);
}
