/*
 * One navigation menu entry: id, title, icon, optional premium star image and flag, and the type
 * to open.
 */
using System;
using Xamarin.Forms;

namespace RalleLia.Models
{
    public class LeftMenuItem
    {
        public LeftMenuItem()
        {
            // Defaults TargetType to this class so it is never null before a caller sets the real
            // target.
            TargetType = typeof(LeftMenuItem);
        }

        public int Id { get; set; }
        public string Title { get; set; }

        public ImageSource IconSource { get; set; }

        public ImageSource PremiumStar { get; set; }

        public bool ShouldBePremium { get; set; }

        public Type TargetType { get; set; }
    }
}
