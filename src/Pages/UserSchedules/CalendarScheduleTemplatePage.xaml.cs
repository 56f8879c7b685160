/*
 * Shows the calendar schedule editor. When its return button is tapped, it tells subscribers a
 * schedule was created and leaves the page. Each appearance logs a screen view.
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
    public partial class CalendarScheduleTemplatePage : ContentPage
    {
        public event EventHandler ScheduleModifiedEvent;
        public event EventHandler ScheduleCreatedEvent; 

        public CalendarScheduleTemplatePage()
		{
			InitializeComponent ();
        }

        private void BtnReturn_Clicked(object sender, EventArgs e)
        {
            // The null check skips raising when no handler is attached; handlers receive this page
            // as sender and null event args.
            if (ScheduleCreatedEvent != null) 
            {
                ScheduleCreatedEvent(this, null);
            }
            // The event is raised before popping, so handlers run while this page is still on the
            // stack; the selector's handler also calls PopAsync, so one tap leads to two pops.
            Navigation.PopAsync();
            
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, including a return to this page, so each visit logs one
            // screen view.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("CalendarScheduleTemplatePage", "userschedules");
        }
    }
}
