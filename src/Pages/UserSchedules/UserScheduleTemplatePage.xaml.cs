using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Resources;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.UserSchedules
{
    public partial class UserScheduleTemplatePage : ContentPage
    {
        #region Attributes

        private static String HOUR_SUFFIX = " h.";
        private static String MINUTES_SUFFIX = " min.";
        private static int DEFAULT_HOUR_SELECTED = 8;

        public long _scheduleId;
        private GlobalVariables _gv;
        
        #endregion

        #region Events

        public event EventHandler ScheduleModifiedEvent;
        public event EventHandler ScheduleCreatedEvent;

        #endregion

        #region Constructor & Methods

        /// <summary>
        /// Constructor para adición de un horario variable
        /// </summary>
        public UserScheduleTemplatePage()
        {
            InitializeComponent();
            _gv = GlobalVariables.Instance;
            HeaderTitle.Text = AppResources.UserScheduleTemplate_AddHeaderTitle;
            HeaderDescription.Text = AppResources.UserScheduleTemplate_AddHeaderDescription;

            //se llenan los picker
            FillHourPicker(PickerHoursMonday, DEFAULT_HOUR_SELECTED);
            FillMinutesPicker(PickerMinutesMonday, 0);
            FillHourPicker(PickerHoursTuesday, DEFAULT_HOUR_SELECTED);
            FillMinutesPicker(PickerMinutesTuesday, 0);
            FillHourPicker(PickerHoursWednesday, DEFAULT_HOUR_SELECTED);
            FillMinutesPicker(PickerMinutesWednesday, 0);
            FillHourPicker(PickerHoursThursday, DEFAULT_HOUR_SELECTED);
            FillMinutesPicker(PickerMinutesThursday, 0);
            FillHourPicker(PickerHoursFriday, DEFAULT_HOUR_SELECTED);
            FillMinutesPicker(PickerMinutesFriday, 0);
            FillHourPicker(PickerHoursSaturday, 0);
            FillMinutesPicker(PickerMinutesSaturday, 0);
            FillHourPicker(PickerHoursSunday, 0);
            FillMinutesPicker(PickerMinutesSunday, 0);

            InitializeToolBar();

            _scheduleId = 0;
        }

        /// <summary>
        /// Constructor para edición de un horario variable
        /// </summary>
        /// <param name="scheduleId"></param>
        public UserScheduleTemplatePage(long scheduleId)
        {
            InitializeComponent();

            _scheduleId = scheduleId;
            _gv = GlobalVariables.Instance;

            InitializeToolBar();

            HeaderTitle.Text = AppResources.UserScheduleTemplate_UpdateHeaderTitle;
            HeaderDescription.Text = AppResources.UserScheduleTemplate_UpdateHeaderDescription;

            //se cargan los datos del horario que se va a editar
            Task.Run(async () =>
            {
                var schedule = await _gv.GetUserSchedulesBL().GetVariableScheduleTemplateAsync(_scheduleId);

                if (schedule != null)
                {
                    //todas las asignaciones de datos a elementos visuales, hay que hacerlas en el thread principal
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ScheduleNameEntry.Text = schedule.Name;
                        
                        FillHourPicker(PickerHoursMonday, GetHours(schedule.MustWorkMinutesOnMonday));
                        FillMinutesPicker(PickerMinutesMonday, GetMinutes(schedule.MustWorkMinutesOnMonday));
                        FillHourPicker(PickerHoursTuesday, GetHours(schedule.MustWorkMinutesOnTuesday));
                        FillMinutesPicker(PickerMinutesTuesday, GetMinutes(schedule.MustWorkMinutesOnTuesday));
                        FillHourPicker(PickerHoursWednesday, GetHours(schedule.MustWorkMinutesOnWednesday));
                        FillMinutesPicker(PickerMinutesWednesday, GetMinutes(schedule.MustWorkMinutesOnWednesday));
                        FillHourPicker(PickerHoursThursday, GetHours(schedule.MustWorkMinutesOnThursday));
                        FillMinutesPicker(PickerMinutesThursday, GetMinutes(schedule.MustWorkMinutesOnThursday));
                        FillHourPicker(PickerHoursFriday, GetHours(schedule.MustWorkMinutesOnFriday));
                        FillMinutesPicker(PickerMinutesFriday, GetMinutes(schedule.MustWorkMinutesOnFriday));
                        FillHourPicker(PickerHoursSaturday, GetHours(schedule.MustWorkMinutesOnSaturday));
                        FillMinutesPicker(PickerMinutesSaturday, GetMinutes(schedule.MustWorkMinutesOnSaturday));
                        FillHourPicker(PickerHoursSunday, GetHours(schedule.MustWorkMinutesOnSunday));
                        FillMinutesPicker(PickerMinutesSunday, GetMinutes(schedule.MustWorkMinutesOnSunday));
                    });
                }
            });            
        }

        /// <summary>
        /// Recibe un picker, y lo llena con items de las horas (de 0 a 22), y luego selecciona el item indicado por parámetro
        /// </summary>
        /// <param name="picker"></param>
        /// <param name="hourSelected"></param>
        public void FillHourPicker(Picker picker, int hourSelected)
        {
            //se vacía el componente
            picker.Items.Clear();

            for (var i = 0; i < 23; i++)
            {
                picker.Items.Add(String.Format("{0}{1}", i, HOUR_SUFFIX));
            }

            //El componente siempre arranca seleccionado por defecto, en este caso se arranca con el primero
            picker.SelectedIndex = 0;

            //Se chequea si hay que seleccionar algún item en realidad
            var indexSelected = picker.Items.IndexOf(String.Format("{0}{1}", hourSelected, HOUR_SUFFIX));

            if (indexSelected >= 0)
            {
                picker.SelectedIndex = indexSelected;
            }
        }

        /// <summary>
        /// Recibe un picker, y lo llena con items de los minutos de 15 en 15, y luego selecciona el item indicado por parámetro
        /// </summary>
        /// <param name="picker"></param>
        /// <param name="minutesSelected"></param>
        public void FillMinutesPicker(Picker picker, int minutesSelected)
        {
            //se vacía el componente
            picker.Items.Clear();

            picker.Items.Add("0" + MINUTES_SUFFIX);
            picker.Items.Add("15" + MINUTES_SUFFIX);
            picker.Items.Add("30" + MINUTES_SUFFIX);
            picker.Items.Add("45" + MINUTES_SUFFIX);

            //El componente siempre arranca seleccionado por defecto, en este caso se arranca con el primero
            picker.SelectedIndex = 0;

            //Se chequea si hay que seleccionar algún item en realidad
            var indexSelected = picker.Items.IndexOf(String.Format("{0}{1}", minutesSelected, MINUTES_SUFFIX));

            if (indexSelected >= 0)
            {
                picker.SelectedIndex = indexSelected;
            }
        }

        /// <summary>
        /// Agrega el item en el toolbar de la página y le asocia la función a ejecutar cuando es seleccionado
        /// </summary>
        private void InitializeToolBar()
        {
            ToolbarItem item = new ToolbarItem(AppResources.Ok, "", SaveSchedule);
            ToolbarItems.Add(item);
        }

        /// <summary>
        /// Recibe un Picker y obtiene la info de las horas (X) que está mostrando en la pantalla (ùnicamente en caso que tenga el formato correcto)
        /// </summary>
        /// <param name="picker"></param>
        /// <returns></returns>
        private int GetHours(Picker picker)
        {
            return Convert.ToInt32(picker.SelectedItem.ToString().Replace(HOUR_SUFFIX, ""));
        }

        /// <summary>
        /// Recibe un Picker y obtiene la info de los minutos que está mostrando en la pantalla (ùnicamente en caso que tenga el formato correcto)
        /// </summary>
        /// <param name="picker"></param>
        /// <returns></returns>
        private int GetMinutes(Picker picker)
        {
            return Convert.ToInt32(picker.SelectedItem.ToString().Replace(MINUTES_SUFFIX, ""));
        }

        /// <summary>
        /// Recibe un Picker y obtiene la info de los minutos totales que represetan la información que está mostrando en la pantalla (ùnicamente en caso que tenga el formato correcto)
        /// </summary>
        /// <param name="pickerHours"></param>
        /// <param name="pickerMinutes"></param>
        /// <returns></returns>
        private int GetTotalMinutes(Picker pickerHours, Picker pickerMinutes)
        {
            return (GetHours(pickerHours) * 60) + GetMinutes(pickerMinutes);
        }

        /// <summary>
        /// Retorna la cantidad de horas como piso de minutos / 60
        /// </summary>
        /// <param name="totalMinutes"></param>
        /// <returns></returns>
        private int GetHours(int totalMinutes)
        {
            return totalMinutes / 60;
        }

        /// <summary>
        /// Retorna la cantidad de minutos como el resuido de minutos / 60
        /// </summary>
        /// <param name="totalMinutes"></param>
        /// <returns></returns>
        private int GetMinutes(int totalMinutes)
        {
            return totalMinutes % 60;
        }

        /// <summary>
        /// Función asociada al item «Ok» del toolbar
        /// Agrega o actualiza el horario variable, y luego realiza el Pop de esta página
        /// </summary>
        /// <returns></returns>
        private async void SaveSchedule()
        {
            //si los datos del horario todavía no se cargaron en los picker, no hay nada que guardar
            if (PickerHoursMonday.SelectedItem == null) return;

            var name = "";
            if (ScheduleNameEntry.Text != null)
            {
                name = ScheduleNameEntry.Text.Trim();
            }

            if (String.IsNullOrEmpty(name))
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.UserScheduleTemplatePage_EnterName, AppResources.Alert_Ok);
                return;
            }

            //si _scheduledId es igual a 0, se tiene que crear un nuevo horario, sino se actualiza el horario respectivo
            if (_scheduleId == 0)
            {
                await _gv.GetUserSchedulesBL().AddVariableScheduleTemplateAsync(
                    name,
                    GetTotalMinutes(PickerHoursMonday, PickerMinutesMonday),
                    GetTotalMinutes(PickerHoursTuesday, PickerMinutesTuesday),
                    GetTotalMinutes(PickerHoursWednesday, PickerMinutesWednesday),
                    GetTotalMinutes(PickerHoursThursday, PickerMinutesThursday),
                    GetTotalMinutes(PickerHoursFriday, PickerMinutesFriday),
                    GetTotalMinutes(PickerHoursSaturday, PickerMinutesSaturday),
                    GetTotalMinutes(PickerHoursSunday, PickerMinutesSunday)
                    );

                if (ScheduleCreatedEvent != null) ScheduleCreatedEvent(this, null);
            }
            else
            {
                await _gv.GetUserSchedulesBL().UpdateVariableScheduleTemplateAsync(
                    _scheduleId,
                    name,
                    GetTotalMinutes(PickerHoursMonday, PickerMinutesMonday),
                    GetTotalMinutes(PickerHoursTuesday, PickerMinutesTuesday),
                    GetTotalMinutes(PickerHoursWednesday, PickerMinutesWednesday),
                    GetTotalMinutes(PickerHoursThursday, PickerMinutesThursday),
                    GetTotalMinutes(PickerHoursFriday, PickerMinutesFriday),
                    GetTotalMinutes(PickerHoursSaturday, PickerMinutesSaturday),
                    GetTotalMinutes(PickerHoursSunday, PickerMinutesSunday)
                    );

                if (ScheduleModifiedEvent != null) ScheduleModifiedEvent(this, null);
            }

            await Navigation.PopAsync();
        }

        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("UserScheduleTemplatePage", "userschedules");
        }
    }
}
