/*
 * Holds the alert window in hours and the reminder toggle, saved under "hours" and "reminder".
 * TicksToAlert converts hours to ticks, truncating to int.
 */
using RimWorld;
using Verse;

namespace QuestExpirationCriticalAlert
{
    public class QECA_Settings : ModSettings
    {
        public float hours = 2f;
        public bool oneHourLeftNotification = false;
        public int TicksToAlert => (int)(GenDate.TicksPerHour * hours);

        public override void ExposeData()
        {
            base.ExposeData();
            Scribe_Values.Look(ref hours, "hours", 2f);
            Scribe_Values.Look(ref oneHourLeftNotification, "reminder", false);
        }
    }
}
