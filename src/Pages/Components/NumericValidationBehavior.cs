/*
 * A behaviour that strips every non-digit character from an Entry as the user types, hooking
 * TextChanged when it is attached and unhooking it when it is detached.
 */
using System.Linq;
using Xamarin.Forms;

namespace RalleLia.Pages.Components
{
    public class NumericValidationBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        /// <summary>
        /// Writing Text raises TextChanged again, but that text is all digits and is left as it is,
        /// so the handler settles after one rewrite; e.g. "12a3" becomes "123".
        /// </summary>
        static void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            // Empty or whitespace-only text is left unchanged, so an Entry holding only spaces
            // keeps them.
            if (!string.IsNullOrWhiteSpace(args.NewTextValue))
            {
                bool isValid = args.NewTextValue.ToCharArray().All(x => char.IsDigit(x)); //Make sure all characters are numbers

                ((Entry)sender).Text = isValid ? args.NewTextValue : new string(args.NewTextValue.Where(x => char.IsDigit(x)).ToArray());
            }
        }
    }
}
