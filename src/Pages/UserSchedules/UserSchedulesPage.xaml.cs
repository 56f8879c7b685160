using RalleLia.BL;
using RalleLia.Models;
using RalleLia.Components;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.UserSchedules
{
    public partial class UserSchedulesPage : ContentPage
    {
        #region Attributes

        private GlobalVariables _gv;
        private Boolean _checkAssignFirstSchedule;

        #endregion

        #region Constructor & Methods

        public UserSchedulesPage()
		{
			InitializeComponent();

            InitializeToolBar();            

            _gv = GlobalVariables.Instance;
            ScheduleList.IsPullToRefreshEnabled = true;
            _checkAssignFirstSchedule = false; //si es el primer horario a asignar, se despliega DIRECTAMENTE la página de asignar

            ScheduleList.RefreshCommand = new Command(() =>
            {
                LoadSchedules(false);
            });
            
            LoadSchedules(true);
        }

        /// <summary>
        /// Agrega el item en el toolbar de la página y le asocia la función a ejecutar cuando es seleccionado
        /// </summary>
        private void InitializeToolBar()
        {
            ToolbarItem item = new ToolbarItem("", "add.png", AddSchedulesAsync);
            ToolbarItems.Add(item);
        }

        /// <summary>
        /// Manda a ejecutar el Task que obtiene los horarios del usuario
        /// </summary>
        /// <param name="showIndicator"></param>
        private void LoadSchedules(Boolean showIndicator)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = true;
                    indicator.IsRunning = true;
                }                
            });

            Task.Run(async () =>
            {
                await LoadSchedulesAsync();
            }).ContinueWith(t => Device.BeginInvokeOnMainThread(() =>
            {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = false;
                    indicator.IsRunning = false;
                }
            }));
        }

        /// <summary>
        /// Obtiene los horarios del usuario, y los asigna a la lista que se despliega en la página
        /// Si el usuario no tiene horarios, le indica que no hay horarios disponibles, y que lo invita a crear uno
        /// </summary>
        /// <returns></returns>
        private async Task LoadSchedulesAsync()
        {
            ScheduleList.ItemTapped -= HandleItemSelected; //nos desasociamos de este evento, porque Device.BeginInvokeOnMainThread hace algo raro durante el primer acceso a la vista, lo que ocasionan que hayan bugs con este evento
            var schedules = await _gv.GetUserSchedulesBL().GetAllByCustomer();

            if (schedules == null || schedules.Count == 0)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    StackNoSchedules.IsVisible = true;
                    ScheduleList.IsVisible = false;
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    StackNoSchedules.IsVisible = false;
                    ScheduleList.IsVisible = true;

                    ScheduleList.ItemsSource = schedules;
                    ScheduleList.IsRefreshing = false;

                    ScheduleList.ItemTapped -= HandleItemSelected;
                    ScheduleList.ItemTapped += HandleItemSelected;
                });

                CheckIfAssignUsersFirstSchedule(schedules);
            }
        }

        /// <summary>
        /// Se chequea si el usuario había agregado un nuevo horario y solo cuenta con ese.
        /// En este caso, se despliega DIRECTAMENTE la página de asignar horarios
        /// </summary>
        /// <param name="schedules"></param>
        private void CheckIfAssignUsersFirstSchedule(List<GetAllSchedulesByCustomerRecordDTO> schedules) 
        {
            if (_checkAssignFirstSchedule)
            {
                _checkAssignFirstSchedule = false; //se limpia esta flag

                if (schedules.Count == 1)
                {
                    var schedule = schedules[0];
                    var page = new AssignUserSchedulePage(schedule.Id, schedule.Name);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Navigation.PushAsync(page);
                    });
                }
            }
        }

        /// <summary>
        /// Se manda a ejecutar la edición de un horario del usuario, según el tipo de horario
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleItemSelected(object sender, ItemTappedEventArgs e)
        {
            var schedule = (GetAllSchedulesByCustomerRecordDTO)e.Item;

            switch (schedule.Type)
            {
                case ScheduleType.Variable:
                    var variableTemaplatePage = new UserScheduleTemplatePage(schedule.Id);
                    variableTemaplatePage.ScheduleModifiedEvent += Page_ScheduleModifiedEvent;
                    Navigation.PushAsync(variableTemaplatePage);
                    break;
                case ScheduleType.Annual:
                    var annualTemplatePage = new CalendarScheduleTemplatePage();
                    annualTemplatePage.ScheduleModifiedEvent += Page_ScheduleModifiedEvent;
                    annualTemplatePage.ScheduleCreatedEvent += Page_ScheduleCreatedEvent;

                    Navigation.PushAsync(annualTemplatePage);
                    break;
            }
        }

        /// <summary>
        /// Se flega a la página para asignara horarios de usuario
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAssign(object sender, EventArgs e)
        {
            var schedule = (GetAllSchedulesByCustomerRecordDTO)((MenuItem)sender).CommandParameter;
            var page = new AssignUserSchedulePage(schedule.Id, schedule.Name);
            Navigation.PushAsync(page);
        }

        /// <summary>
        /// Borra del sistema un horario del usuario
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void OnDelete(object sender, EventArgs e)
        {
            if (await DisplayAlert(AppResources.Alert_Warning, AppResources.UserSchedules_ConfirmMessage, AppResources.Alert_Ok, AppResources.Alert_Cancel))
            {
                var schedule = (GetAllSchedulesByCustomerRecordDTO)((MenuItem)sender).CommandParameter;
                await _gv.GetUserSchedulesBL().DeleteScheduleTemplateAsync(schedule.Id);
                LoadSchedules(false);
            }
        }

        /// <summary>
        /// Manda a desplegar la página para agregar un nuevo horario para el usuario
        /// </summary>
        private async void AddSchedulesAsync()
        {
            var page = new SelectScheduleTypePage();
            page.ScheduleModifiedEvent += Page_ScheduleModifiedEvent;
            page.ScheduleCreatedEvent += Page_ScheduleCreatedEvent;
            await Navigation.PushAsync(page);
        }

        /// <summary>
        /// Método que se dispara cuando un horario de usuario es modificado por otra página y se vuelve a esta
        /// Genera que este refresque la lista de horarios
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_ScheduleModifiedEvent(object sender, EventArgs e)
        {
            LoadSchedules(false);
        }

        /// <summary>
        /// Método que se dispara cuando un horario de usuario es creado por otra página y se vuelve a esta
        /// Genera que este chequea y despliegue la página de asignar horarios a usuario
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_ScheduleCreatedEvent(object sender, EventArgs e)
        {
            _checkAssignFirstSchedule = true;
            LoadSchedules(false);
        }

        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("UserSchedulesPage", "userschedules");
        }

        ViewCell lastCell;

        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            if (lastCell != null)
                lastCell.View.BackgroundColor = Color.Transparent;
            var viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                viewCell.View.SetDynamicResource(BackgroundColorProperty, "ListViewSelectedColor");
                
            }
            lastCell = viewCell;
        }
    }
}
