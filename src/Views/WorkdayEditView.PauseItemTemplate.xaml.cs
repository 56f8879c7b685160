/*
 * Supplies the item template for the pause list of the workday editor. Each pause item shows the
 * pause it is bound to: its image, start and end text, duration and start animation. Its delete,
 * edit and tap commands come from the BindingContext of StackPauses, and each command receives the
 * pause itself as its parameter.
 */
using RalleLia.Components;
using RalleLia.Helpers;
using RalleLia.Styles;
using RalleLia.ViewModels;
using Xamarin.Forms;

namespace RalleLia.Views
{
    public partial class WorkdayEditView : ContentPage
    {
        private DataTemplate CreatePauseItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var pauseItem = new PauseItem();
                // StackPauses is read each time an item is made, not when the template is built,
                // so it must be set before the first item appears.
                pauseItem.SetBinding(PauseItem.DeleteCommandProperty, new Binding("BindingContext.DeletePauseCommand", source: StackPauses));
                // The path "." passes the item's whole BindingContext, the pause, to the command.
                pauseItem.SetBinding(PauseItem.DeleteCommandParameterProperty, new Binding("."));
                pauseItem.SetBinding(PauseItem.EditCommandProperty, new Binding("BindingContext.EditPauseCommand", source: StackPauses));
                pauseItem.SetBinding(PauseItem.EditCommandParameterProperty, new Binding("."));
                pauseItem.SetBinding(PauseItem.TapCommandProperty, new Binding("BindingContext.TapPauseCommand", source: StackPauses));
                pauseItem.SetBinding(PauseItem.TapCommandParameterProperty, new Binding("."));
                pauseItem.SetBinding(PauseItem.ImagePauseTypeProperty, new Binding("Image"));
                pauseItem.SetBinding(PauseItem.DateStartStringProperty, new Binding("DateStartstring"));
                pauseItem.SetBinding(PauseItem.DateEndStringProperty, new Binding("DateEndstring"));
                pauseItem.SetBinding(PauseItem.DurationProperty, new Binding("Duration"));
                pauseItem.SetBinding(PauseItem.AnimationProperty, new Binding("AnimationOnStart"));
                return pauseItem;
            });
        }
    }
}
