/*
 * ChronosEntry is an Entry whose FontStyle property sets FontFamily through
 * SharedFunctions.SetFontStyle. NumericValidationBehavior, once attached to an Entry, removes
 * every non-digit from the text after each change and unhooks itself on detach.
 */
using RalleLia.Models.Enums;
using System;
using System.Linq;
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class ChronosEntry : Entry
    {
        private EFontStyle _fontStyle;

        public ChronosEntry()
        {
        }

        public EFontStyle FontStyle {
            get
            {
                return _fontStyle;
            }
            set
            {
                _fontStyle = value;
                base.FontFamily = SharedFunctions.SetFontStyle(_fontStyle);
            }
        }
    }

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

        private static void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            if (!string.IsNullOrWhiteSpace(args.NewTextValue))
            {
                // Char.IsDigit accepts any Unicode decimal digit; "12a3" becomes "123", and
                // writing Text raises TextChanged again, which then finds only digits and stops.
                // Empty or whitespace-only text is left as it is.
                bool isValid = args.NewTextValue.ToCharArray().All(x => Char.IsDigit(x)); //Make sure all characters are numbers

                ((Entry)sender).Text = isValid ? args.NewTextValue : new string(args.NewTextValue.Where(x => Char.IsDigit(x)).ToArray());
            }
        }
    }
}
