/*
 * Supplies the item template for a leave request's notes: each note becomes a
 * WorkLeavesRequestNoteItem whose photo, date-and-user line and status text and colour follow the
 * note's same-named properties, and whose text follows its Note property.
 */
using RalleLia.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class WorkLeavesRequestView : ContentPage
    {
        private static DataTemplate CreateWorkLeavesRequestNoteTemplate()
        {
            // The factory runs once per note shown, so items are never shared between notes.
            return new DataTemplate(() =>
            {
                var noteItem = new WorkLeavesRequestNoteItem
                {
                    InputTransparent = false
                };
                noteItem.SetBinding(WorkLeavesRequestNoteItem.RequestUserPhotoProperty, "RequestUserPhoto");
                noteItem.SetBinding(WorkLeavesRequestNoteItem.RequestDateAndUserProperty, "RequestDateAndUser");
                noteItem.SetBinding(WorkLeavesRequestNoteItem.RequestNoteProperty, "Note");
                noteItem.SetBinding(WorkLeavesRequestNoteItem.RequestNoteStatusDescriptionProperty, "RequestNoteStatusDescription");
                noteItem.SetBinding(WorkLeavesRequestNoteItem.RequestNoteStatusColorProperty, "RequestNoteStatusColor");
                return noteItem;
            });
        }
    }
}
