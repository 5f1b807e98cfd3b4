/*
 * Loads the mod's settings into a static field that the alert and the patch both read, and draws
 * the settings page. The page edits those settings in place and saves them on every draw.
 */
using UnityEngine;
using Verse;

namespace QuestExpirationCriticalAlert
{
    using RimWorld.Planet;
    using System;
    using HarmonyLib;
    using System.Linq;
    using RimWorld;

    class QECA_Mod : Mod
    {
        public static QECA_Settings settings;

        public QECA_Mod(ModContentPack content) : base(content)
        {
            settings = GetSettings<QECA_Settings>();
        }

        public override string SettingsCategory()
        {
            return "Quest Expiration Critical Alert";
        }

        public override void DoSettingsWindowContents(Rect inRect)
        {
            var listing = new Listing_Standard();
            listing.Begin(inRect.ContractedBy(20f));
            listing.Label("RqQECA_Label_Hours".Translate(settings.hours));
            // Half-hour steps from 0.5 to 6 hours; at 2 hours TicksToAlert is 2500 × 2 = 5000
            // ticks.
            settings.hours = Widgets.HorizontalSlider(listing.GetRect(22f), settings.hours, 0.5f, 6f, false, null, null, null, 0.5f);
            listing.Gap();
            // The checkbox is shown only above one hour; a hidden value stays stored and in
            // effect.
            if (settings.hours > 1f)
            {
                listing.CheckboxLabeled("RqQECA_Label_Reminder".Translate(), ref settings.oneHourLeftNotification);
            }
            listing.End();
            settings.Write();
        }
    }
}

namespace QuestExpirationCriticalAlert
{
    using System;
    using HarmonyLib;
    using System.Linq;
    using Verse;
    using RimWorld.Planet;
    using RimWorld;

    [HarmonyPatch(typeof(Alert_QuestExpiresSoon))]
    [HarmonyPatch("get_QuestExpiring")]
    static class QuestExpiringPatch
    {
        [HarmonyPrefix]
        static bool QuestExpiring_Prefix(ref Quest __result)
        {
            var quests = from q in Find.QuestManager.questsInDisplayOrder
                                  where !q.dismissed && !q.Historical && !q.initiallyAccepted && q.State == QuestState.NotYetAccepted && q.ticksUntilAcceptanceExpiry > 0
                                  && q.ticksUntilAcceptanceExpiry < GenDate.TicksPerDay
                                  orderby q.ticksUntilAcceptanceExpiry
                                  select q;

            // If the soonest quest under a day is inside the critical window, the vanilla alert
            // takes the next one or none. For example, with quests at 3000 and 40000 ticks and a
            // 5000-tick window, it shows the 40000 one. With no quests the lifted comparison is
            // false, so the result is null.
            if (quests?.FirstOrDefault()?.ticksUntilAcceptanceExpiry < QECA_Mod.settings.TicksToAlert)
            {
                __result = quests.Count() > 1 ? quests.ElementAt(1) : null;
            }
            else
            {
                __result = quests.FirstOrDefault();
            }
            // Returning false skips the original getter.
            return false;
        }
    }    
}
