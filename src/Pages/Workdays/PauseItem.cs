/*
 * Holds one pause of a workday for display: the start and end time records around it, its reason
 * and extra text, and for each end a date, its display string and two flags, plus duration text
 * and an image name.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models.Enums;
using System;

namespace RalleLia.Pages.Workdays
{
    public class PauseItem
    {
        public int PauseItemId { get; set; }

        public long TimerecordIdStart { get; set; }

        public long TimerecordIdEnd { get; set; }

        public EPauseReason? PauseReason { get; set; }

        public string PauseExtraInformation { get; set; }

        public string DateStartstring { get; set; }

        public DateTime DateStart { get; set; }

        public bool StartValidate { get; set; }

        public bool PauseStartMaintainPosition { get; set; }

        public string DateEndstring { get; set; }

        public DateTime DateEnd { get; set; }

        public bool EndValidate { get; set; }

        public bool PauseEndMaintainPosition { get; set; }

        public string Duration { get; set; }

        public string Image { get; set; }
    }
}
