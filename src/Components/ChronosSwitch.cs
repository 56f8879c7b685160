/*
 * Syncfusion SfSwitch preset with Material visuals and state-dependent colours. The constructor
 * builds a green settings object and a gray one and registers them as setters in an "On" and an
 * "Off" visual state. Moving into either state therefore assigns the matching object to
 * SwitchSettingsProperty.
 */
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class ChronosSwitch: SfSwitch
    {
        /*** CONSTRUCTORS ***/

        public ChronosSwitch()
        {
            this.VisualType = VisualType.Material;

            DefaultSwitchSettings<OnState> onState = new DefaultSwitchSettings<OnState>()
            {
                ThumbBorderColor = Color.Green,
                ThumbColor = Color.White,
                TrackBorderColor = Color.Green,
                TrackColor = Color.Green,
            };

            DefaultSwitchSettings<OffState> offState = new DefaultSwitchSettings<OffState>()
            {
                ThumbBorderColor = Color.Gray,
                ThumbColor = Color.White,
                TrackBorderColor = Color.Gray,
                TrackColor = Color.Gray,
            };

            VisualStateGroupList groups = new VisualStateGroupList();

            VisualStateGroup group = new VisualStateGroup();

            // Setters apply only when the control goes to a state with exactly this name, so the
            // names "On" and "Off" must stay as they are.
            VisualState on = new VisualState()
            {
                Name = "On",
                Setters =
                {
                    new Setter()
                    {
                        Property = SwitchSettingsProperty,
                        Value = onState,
                    }
                }
            };

            VisualState off = new VisualState()
            {
                Name = "Off",
                Setters =
                {
                    new Setter()
                    {
                        Property = SwitchSettingsProperty,
                        Value = offState,
                    }
                }
            };

            // Both states sit in one group, so they exclude each other: entering one leaves the
            // other.
            group.States.Add(on);
            group.States.Add(off);
            groups.Add(group);


            // Set as a local value, this list takes precedence over any visual state groups a
            // style supplies.
            VisualStateManager.SetVisualStateGroups(this, groups);
        }
    }
}
