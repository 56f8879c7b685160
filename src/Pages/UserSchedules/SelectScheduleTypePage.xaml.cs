/*
 * Lets the user pick a fixed or calendar schedule and pushes the matching editor page. It relays
 * that editor's created or modified notice to this page's own subscribers. Both editors share the
 * same two handlers, so the relay works the same whichever one was chosen. Each handler re-raises
 * the event with this page as sender and then pops a page.
 */
using RalleLia.Pages.MainPages;
using RalleLia.BL.Util;
using RalleLia.BL.SecurityManager;
using RalleLia.Util;
using Plugin.Connectivity;
using Plugin.InAppBilling;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Google.Places;
using RalleLia.BL.GooglePlaces;
using RalleLia.Modal;
using RalleLia.BL.Entities.UserSchedules;
using RalleLia.BL.GlobalServices;
using RalleLia.BL;
using Plugin.Geolocator;
using static RalleLia.BL.Entities.SchedulingEnums;
using RalleLia.BL.LanguageResources;
using RalleLia.BL.Entities;
using RalleLia.Components;
using RalleLia.Util.CalendarManager.Controls;

namespace RalleLia.Pages.UserSchedules
{
    public partial class SelectScheduleTypePage : ContentPage
    {

        /// <summary>
        /// Raised with this page as sender, not the editor, so subscribers see the selector as the
        /// source.
        /// </summary>
        public event EventHandler ScheduleModifiedEvent;
        public event EventHandler ScheduleCreatedEvent;

        public SelectScheduleTypePage()
		{
			InitializeComponent ();
        }

        private void FixSchedule_Clicked(object sender, EventArgs e)
        {
            // A new editor is made on every tap, and handlers are attached before the push so any
            // notice raised after the push reaches this page; the editor's events hold references
            // to this page's handlers while the editor lives.
            UserScheduleTemplatePage _Page = new UserScheduleTemplatePage();
            _Page.ScheduleModifiedEvent += Page_ScheduleModifiedEvent;
            _Page.ScheduleCreatedEvent += Page_ScheduleCreatedEvent; 
            Navigation.PushAsync(_Page);
        }

        private void CalendarSchedule_Clicked(object sender, EventArgs e)
        {
            CalendarScheduleTemplatePage _Page = new CalendarScheduleTemplatePage();
            _Page.ScheduleModifiedEvent += Page_ScheduleModifiedEvent;
            _Page.ScheduleCreatedEvent += Page_ScheduleCreatedEvent;
            Navigation.PushAsync(_Page);
        }

        /// <summary>
        /// Forwards the editor's notice upward; the editor's sender and args are dropped.
        /// </summary>
        private void Page_ScheduleModifiedEvent(object sender, EventArgs e)
        {
            if (ScheduleModifiedEvent != null)
            {
                ScheduleModifiedEvent(this, null);
            }

            // Pops the top of the shared stack; CalendarScheduleTemplatePage also pops itself
            // after raising, so a return tap there issues two pops in a row.
            Navigation.PopAsync();
        }

        private void Page_ScheduleCreatedEvent(object sender, EventArgs e)
        {
            // Subscribers run before the pop, so the opener is notified while this page and the
            // editor are still on the stack.
            if (ScheduleCreatedEvent != null) {
                ScheduleCreatedEvent(this, null);
            }
            Navigation.PopAsync(); 
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Also runs when an editor is popped and this page shows again, so each return logs
            // another view.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("SelectScheduleTypePage", "userschedules");
        }

        
    }
}
