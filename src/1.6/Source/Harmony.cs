/*
 * Adds a critical alert for the unaccepted quest closest to its acceptance deadline within a
 * configurable window, and applies this assembly's Harmony patches at startup. The alert's
 * QuestExpiring getter does the selection and also keeps the state behind a one-time reminder.
 * Label, explanation, report and click each re-run it, so the reminder fires on whichever call
 * first sees the quest within an hour. The window and reminder come from QECA_Mod.settings, which
 * must be loaded before the alert is polled.
 */
using HarmonyLib;
using RimWorld;
using RimWorld.Planet;
using UnityEngine;
using Verse;
using System.Linq;

namespace QuestExpirationCriticalAlert
{
    [StaticConstructorOnStartup]
    static class HarmonyInit
    {
        static HarmonyInit()
        {
            var harmony = new Harmony("galdetor.questexpirationcriticalalert");
            // PatchAll applies every Harmony-attributed class in this assembly, including the
            // prefix on the vanilla quest-expiry alert.
            harmony.PatchAll();
        }
    }

    public class Alert_QuestExpiresSoonCritical : Alert_Critical
    {
        protected override Color BGColor
        {
            get
            {
                // The inner pulse varies the amplitude of the outer one for an uneven flicker, and
                // multiplying by gray keeps the flashing background dim.
                float brightness = Pulser.PulseBrightness(0.5f, Pulser.PulseBrightness(0.5f, 0.6f));
                return new Color(brightness, brightness, brightness) * Color.gray;
            }
        }

        private Quest lastQuest;
        private bool reminded;

        private Quest QuestExpiring
        {
            get
            {
                var quest = (from q in Find.QuestManager.questsInDisplayOrder
                         where !q.dismissed && !q.Historical && !q.initiallyAccepted && q.State == QuestState.NotYetAccepted && q.ticksUntilAcceptanceExpiry > 0
                         && q.ticksUntilAcceptanceExpiry < QECA_Mod.settings.TicksToAlert
                         orderby q.ticksUntilAcceptanceExpiry
                         select q).FirstOrDefault();

                // Any change of selection, including to or from null, clears the flag so each
                // newly selected quest can trigger Notify_Started once.
                if (lastQuest != quest)
                {
                    lastQuest = quest;
                    reminded = false;
                }

                if (QECA_Mod.settings.oneHourLeftNotification)
                {
                    if (quest != null && quest.ticksUntilAcceptanceExpiry <= GenDate.TicksPerHour && !reminded)
                    {
                        reminded = true;
                        Notify_Started();
                    }
                }
                
                return quest;
            }
        }

        public Alert_QuestExpiresSoonCritical()
        {
            this.defaultPriority = AlertPriority.High;
        }

        protected override void OnClick()
        {
            if (this.QuestExpiring != null)
            {
                Find.MainTabsRoot.SetCurrentTab(MainButtonDefOf.Quests);
                (MainButtonDefOf.Quests.TabWindow as MainTabWindow_Quests).Select(this.QuestExpiring);
            }
        }

        public override string GetLabel()
        {
            Quest q = this.QuestExpiring;
            if (q == null)
            {
                return string.Empty;
            }
            return "QuestExpiresSoon".Translate(q.ticksUntilAcceptanceExpiry.ToStringTicksToPeriod(true, false, true, true));
        }

        public override TaggedString GetExplanation()
        {
            Quest q = this.QuestExpiring;
            if (q == null)
            {
                return string.Empty;
            }
            return "QuestExpiresSoonDesc".Translate(q.name, q.ticksUntilAcceptanceExpiry.ToStringTicksToPeriod(true, false, true, true).Colorize(ColoredText.DateTimeColor));
        }

        public override AlertReport GetReport()
        {
            // An AlertReport built from true shows the alert; false hides it.
            return this.QuestExpiring != null;
        }
    }
}
