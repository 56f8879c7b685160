/*
 * The payload that AddVariableScheduleTemplateAsync serializes to JSON: a name plus seven
 * per-weekday minute counts, where 480 means eight hours. A day left unset defaults to zero
 * minutes.
 */
namespace RalleLia.Models
{
    public class AddVariableScheduleTemplateDTO
    {
        public string Name { get; set; }

        public int MustWorkMinutesOnMonday { get; set; }

        public int MustWorkMinutesOnTuesday { get; set; }

        public int MustWorkMinutesOnWednesday { get; set; }

        public int MustWorkMinutesOnThursday { get; set; }

        public int MustWorkMinutesOnFriday { get; set; }

        public int MustWorkMinutesOnSaturday { get; set; }

        public int MustWorkMinutesOnSunday { get; set; }
    }
}
