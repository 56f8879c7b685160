namespace RalleLia.Resources {
    /// <summary>
    ///   Clase de recurso fuertemente tipado, para buscar cadenas traducidas, etc.
    /// </summary>
    public partial class AppResources_es {
        
        /// <summary>
        ///   Busca una cadena traducida similar a Registro de tiempos validados que no se podrán modificar.
        /// </summary>
        public static string WorkdayEditPage_TimeRecordsValidatedMessage {
            get {
                return ResourceManager.GetString("WorkdayEditPage_TimeRecordsValidatedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Añadir jornada.
        /// </summary>
        public static string WorkdayEditPage_TitleAdd {
            get {
                return ResourceManager.GetString("WorkdayEditPage_TitleAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Editar jornada.
        /// </summary>
        public static string WorkdayEditPage_TitleEdit {
            get {
                return ResourceManager.GetString("WorkdayEditPage_TitleEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Tu usuario ha sido deshabilitado. Por favor contacta con tu supervisor..
        /// </summary>
        public static string WorkdayEditPage_UserDisabled {
            get {
                return ResourceManager.GetString("WorkdayEditPage_UserDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Estás terminando la jornada&lt;{0} horas, {1} minutos&gt;. ¿Confirmas esta acción? Una vez terminada la jornada, no podrás modificar ningún tiempo. En caso de tener alguna tarea activa, no se terminará y tendrás que terminarla manualmente. En ese caso termina ahora la jornada y comprueba el estado de la tarea.
        /// </summary>
        public static string WorkdayEditPage_WorkdayEndTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPage_WorkdayEndTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Esta jornada actualmente en progreso. Antes debes terminarla..
        /// </summary>
        public static string WorkdayEditPage_WorkdayNotEnded {
            get {
                return ResourceManager.GetString("WorkdayEditPage_WorkdayNotEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Estás empezando una jornada. ¿Confirmas esta acción? Una vez empezada la jornada, no podrás modificar ningún tiempo. ¿Confirmas esta acción?.
        /// </summary>
        public static string WorkdayEditPage_WorkdayStartTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPage_WorkdayStartTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Añadir.
        /// </summary>
        public static string WorkdayEditPausesPage_AddAction {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_AddAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Guardar.
        /// </summary>
        public static string WorkdayEditPausesPage_EditAction {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_EditAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Hay otra pausa que no termina o no empieza en{0}.
        /// </summary>
        public static string WorkdayEditPausesPage_ErrorDateInInterval {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_ErrorDateInInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La pausa realizada on Fecha y Hora{0}, no pertenece a la jornada.
        /// </summary>
        public static string WorkdayEditPausesPage_ErrorDateOutWorkday {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_ErrorDateOutWorkday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Debes seleccionar el motivo de la pausa.
        /// </summary>
        public static string WorkdayEditPausesPage_ErrorPauseReason {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_ErrorPauseReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La fecha de fin no puede ser posterior a la de inicio.
        /// </summary>
        public static string WorkdayEditPausesPage_ErrorStartEndDate {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_ErrorStartEndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Rellenar información.
        /// </summary>
        public static string WorkdayEditPausesPage_InfoValidate {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_InfoValidate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fin de pausa.
        /// </summary>
        public static string WorkdayEditPausesPage_MaintainLocationEnd {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_MaintainLocationEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Inicio de pausa.
        /// </summary>
        public static string WorkdayEditPausesPage_MaintainLocationStart {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_MaintainLocationStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Descripción de la pausa.
        /// </summary>
        public static string WorkdayEditPausesPage_PauseDescription {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_PauseDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fecha de fin.
        /// </summary>
        public static string WorkdayEditPausesPage_PauseEndTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_PauseEndTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La pausa no puede estar incluida en una duración de proyecto.
        /// </summary>
        public static string WorkdayEditPausesPage_PauseInProjectInterval {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_PauseInProjectInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Motivo de pausa.
        /// </summary>
        public static string WorkdayEditPausesPage_PauseReason {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_PauseReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fecha de inicio.
        /// </summary>
        public static string WorkdayEditPausesPage_PauseStartTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_PauseStartTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El proyecto no puede estar incluido en una pausa.
        /// </summary>
        public static string WorkdayEditPausesPage_ProjectInPausesInterval {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_ProjectInPausesInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Edición de pausa.
        /// </summary>
        public static string WorkdayEditPausesPage_Title {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Añadir.
        /// </summary>
        public static string WorkdayEditProjectsPage_AddAction {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_AddAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Cliente.
        /// </summary>
        public static string WorkdayEditProjectsPage_Customer {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_Customer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Guardar.
        /// </summary>
        public static string WorkdayEditProjectsPage_EditAction {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_EditAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Hay otro proyecto que no termina o no empieza en{0}.
        /// </summary>
        public static string WorkdayEditProjectsPage_ErrorDateInInterval {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_ErrorDateInInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El proyecto realizado on Fecha y Hora{0}, no pertenece a la jornada.
        /// </summary>
        public static string WorkdayEditProjectsPage_ErrorDateOutWorkday {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_ErrorDateOutWorkday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Debes seleccionar el cliente del proyecto.
        /// </summary>
        public static string WorkdayEditProjectsPage_ErrorNoCustomer {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_ErrorNoCustomer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Debes seleccionar el proyecto.
        /// </summary>
        public static string WorkdayEditProjectsPage_ErrorNoProject {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_ErrorNoProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La fecha de fin no puede ser posterior a la de inicio.
        /// </summary>
        public static string WorkdayEditProjectsPage_ErrorStartEndDate {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_ErrorStartEndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Descripción de otras actividades.
        /// </summary>
        public static string WorkdayEditProjectsPage_OtherDescription {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_OtherDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Proyecto.
        /// </summary>
        public static string WorkdayEditProjectsPage_Project {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_Project", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fecha de fin.
        /// </summary>
        public static string WorkdayEditProjectsPage_ProjectEndTitle {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_ProjectEndTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fecha de inicio.
        /// </summary>
        public static string WorkdayEditProjectsPage_ProjectStartTitle {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_ProjectStartTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Tarea.
        /// </summary>
        public static string WorkdayEditProjectsPage_Task {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_Task", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Edición de proyecto.
        /// </summary>
        public static string WorkdayEditProjectsPage_Title {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La jornada no se ha empezado o ya se ha terminado..
        /// </summary>
        public static string WorkdayNotInWorkingException {
            get {
                return ResourceManager.GetString("WorkdayNotInWorkingException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La jornada no se ha empezado.
        /// </summary>
        public static string WorkdayNotStartedException {
            get {
                return ResourceManager.GetString("WorkdayNotStartedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No se puede pausar o reanudar una tarea no iniciada. Inicia una tarea e inténtalo de nuevo.
        /// </summary>
        public static string WorkdayPauseOrResumeNotValidException {
            get {
                return ResourceManager.GetString("WorkdayPauseOrResumeNotValidException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Modificado.
        /// </summary>
        public static string WorkdayPendingRequestView_Modified {
            get {
                return ResourceManager.GetString("WorkdayPendingRequestView_Modified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Original.
        /// </summary>
        public static string WorkdayPendingRequestView_Original {
            get {
                return ResourceManager.GetString("WorkdayPendingRequestView_Original", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Descripción.
        /// </summary>
        public static string WorkDayReport_Description {
            get {
                return ResourceManager.GetString("WorkDayReport_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Empleado.
        /// </summary>
        public static string WorkDayReport_Employee {
            get {
                return ResourceManager.GetString("WorkDayReport_Employee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fecha de fin.
        /// </summary>
        public static string WorkDayReport_EndDate {
            get {
                return ResourceManager.GetString("WorkDayReport_EndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Debe seleccionar el empleado..
        /// </summary>
        public static string WorkDayReport_ErrorEmptyUser {
            get {
                return ResourceManager.GetString("WorkDayReport_ErrorEmptyUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Seleccione un periodo.
        /// </summary>
        public static string WorkDayReport_SelectPeriod {
            get {
                return ResourceManager.GetString("WorkDayReport_SelectPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fecha de inicio.
        /// </summary>
        public static string WorkDayReport_StartDate {
            get {
                return ResourceManager.GetString("WorkDayReport_StartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Informe de jornada y pausas.
        /// </summary>
        public static string WorkDayReport_Title {
            get {
                return ResourceManager.GetString("WorkDayReport_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Información.
        /// </summary>
        public static string WorkDayReport_Title2 {
            get {
                return ResourceManager.GetString("WorkDayReport_Title2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No se puede eliminar el día de hoy, hay otro empleado solicitándote que cambies su jornada..
        /// </summary>
        public static string Workdays_CannotDeleteAsUserHasPendingAssistedTimeRecords {
            get {
                return ResourceManager.GetString("Workdays_CannotDeleteAsUserHasPendingAssistedTimeRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Uno de los registros de tiempo de este día ya está validado y no se puede eliminar.
        /// </summary>
        public static string Workdays_CannotDeleteTimeRecordValidated {
            get {
                return ResourceManager.GetString("Workdays_CannotDeleteTimeRecordValidated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Esta válido confirmar esta acción ?.
        /// </summary>
        public static string Workdays_ConfirmMessage {
            get {
                return ResourceManager.GetString("Workdays_ConfirmMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Borrar.
        /// </summary>
        public static string Workdays_Delete {
            get {
                return ResourceManager.GetString("Workdays_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No hay registros para el filtro seleccionado.
        /// </summary>
        public static string Workdays_NoDataForFilterSelected {
            get {
                return ResourceManager.GetString("Workdays_NoDataForFilterSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Pendiente de aprobación.
        /// </summary>
        public static string Workdays_PendingApproval {
            get {
                return ResourceManager.GetString("Workdays_PendingApproval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Hoy.
        /// </summary>
        public static string Workdays_Title {
            get {
                return ResourceManager.GetString("Workdays_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No tienes solicitudes pendientes.
        /// </summary>
        public static string WorkdaysPendingRequestListPage_NoPendingRequestTitle {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestListPage_NoPendingRequestTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Solicitado por {0}.
        /// </summary>
        public static string WorkdaysPendingRequestListPage_RequestedBy {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestListPage_RequestedBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fecha.
        /// </summary>
        public static string WorkdaysPendingRequestListPage_RequestedDateText {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestListPage_RequestedDateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Estado de las solicitudes.
        /// </summary>
        public static string WorkdaysPendingRequestListPage_RequestStatusText {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestListPage_RequestStatusText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Solicitudes de modificación de jornada.
        /// </summary>
        public static string WorkdaysPendingRequestListPage_Title {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestListPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Aceptar.
        /// </summary>
        public static string WorkdaysPendingRequestPage_BtnAccept {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_BtnAccept", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Denegar.
        /// </summary>
        public static string WorkdaysPendingRequestPage_BtnDeny {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_BtnDeny", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Información general.
        /// </summary>
        public static string WorkdaysPendingRequestPage_MainInformationTitle {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_MainInformationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Nota de quien solicita la jornada.
        /// </summary>
        public static string WorkdaysPendingRequestPage_NoteFromEmployee {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_NoteFromEmployee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Detalle de las pausas.
        /// </summary>
        public static string WorkdaysPendingRequestPage_PausesTitle {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_PausesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Detalle de las tareas.
        /// </summary>
        public static string WorkdaysPendingRequestPage_ProjectsTitle {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_ProjectsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Registro guardado en la jornada original..
        /// </summary>
        public static string WorkdaysPendingRequestPage_RecordAdded {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_RecordAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Registro eliminado de la jornada original..
        /// </summary>
        public static string WorkdaysPendingRequestPage_RecordDeleted {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_RecordDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Solicitud de modificación de jornada.
        /// </summary>
        public static string WorkdaysPendingRequestPage_Title {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Corregir los errores before de continuar.
        /// </summary>
        public static string WorkdaysPendingRequestPage_ValidationError {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_ValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fecha de fin.
        /// </summary>
        public static string WorkdaysPendingRequestPage_WorkdayEndTitle {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_WorkdayEndTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fecha de inicio.
        /// </summary>
        public static string WorkdaysPendingRequestPage_WorkdayStartTitle {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_WorkdayStartTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Informe de tiempo en proyectos sin filtrar por cliente.
        /// </summary>
        public static string WorkInAnyProjectByUser_Title {
            get {
                return ResourceManager.GetString("WorkInAnyProjectByUser_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Información.
        /// </summary>
        public static string WorkInAnyProjectByUser_Title2 {
            get {
                return ResourceManager.GetString("WorkInAnyProjectByUser_Title2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Horas trabajadas.
        /// </summary>
        public static string Working {
            get {
                return ResourceManager.GetString("Working", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Informe de horas trabajadas y horas extra por usuario.
        /// </summary>
        public static string WorkingAndExtraHoursPerUserReport_Title {
            get {
                return ResourceManager.GetString("WorkingAndExtraHoursPerUserReport_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Información.
        /// </summary>
        public static string WorkingAndExtraHoursPerUserReport_Title2 {
            get {
                return ResourceManager.GetString("WorkingAndExtraHoursPerUserReport_Title2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Informe de horas trabajadas y horas extra.
        /// </summary>
        public static string WorkingAndExtraHoursSummaryReport_Title {
            get {
                return ResourceManager.GetString("WorkingAndExtraHoursSummaryReport_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Información.
        /// </summary>
        public static string WorkingAndExtraHoursSummaryReport_Title2 {
            get {
                return ResourceManager.GetString("WorkingAndExtraHoursSummaryReport_Title2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Descripción.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_Description {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Empleado.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_Employee {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_Employee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Debe seleccionar el proyecto..
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_ErrorEmptyProject {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_ErrorEmptyProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Mes.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_Month {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Proyecto.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_Project {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_Project", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Seleccione un periodo.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_SelectPeriod {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_SelectPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Informe tiempo-empleado-mes de un proyecto.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_Title {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Información.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_Title2 {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_Title2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Año.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_Year {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_Year", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Cliente.
        /// </summary>
        public static string WorkInProject_Customer {
            get {
                return ResourceManager.GetString("WorkInProject_Customer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Debe seleccionar el proyecto..
        /// </summary>
        public static string WorkInProject_ErrorEmptyProject {
            get {
                return ResourceManager.GetString("WorkInProject_ErrorEmptyProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Proyecto.
        /// </summary>
        public static string WorkInProject_Project {
            get {
                return ResourceManager.GetString("WorkInProject_Project", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Informe de tiempo en proyecto detallado por fechas.
        /// </summary>
        public static string WorkInProject_Title {
            get {
                return ResourceManager.GetString("WorkInProject_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Información.
        /// </summary>
        public static string WorkInProject_Title2 {
            get {
                return ResourceManager.GetString("WorkInProject_Title2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No se pueden eliminar las ausencias marcadas como borrada hasta que el responsable no marque la solicitud como borrada..
        /// </summary>
        public static string WorkLeaveHasRequestsException {
            get {
                return ResourceManager.GetString("WorkLeaveHasRequestsException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No se pueden modificar las ausencias marcadas como deshabilitadas..
        /// </summary>
        public static string WorkLeaveIsDisabledException {
            get {
                return ResourceManager.GetString("WorkLeaveIsDisabledException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La ausencia no existe..
        /// </summary>
        public static string WorkLeaveIsNULLException {
            get {
                return ResourceManager.GetString("WorkLeaveIsNULLException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La solicitud ha sido marcada como borrada..
        /// </summary>
        public static string WorkLeaveNoteDeleted {
            get {
                return ResourceManager.GetString("WorkLeaveNoteDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Se adjuntarán estos ficheros a la solicitud de vacaciones.
        /// </summary>
        public static string WorkLeaveNoteFileUpload {
            get {
                return ResourceManager.GetString("WorkLeaveNoteFileUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Se ha marcado como justificada..
        /// </summary>
        public static string WorkLeaveNoteJustified {
            get {
                return ResourceManager.GetString("WorkLeaveNoteJustified", resourceCulture);
            }
        }
        
        public static string WorkLeaveNoteNotJustified {
            get {
                return ResourceManager.GetString("WorkLeaveNoteNotJustified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La solicitud ha sido guardada..
        /// </summary>
        public static string WorkLeaveNoteRequest {
            get {
                return ResourceManager.GetString("WorkLeaveNoteRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Se ha aceptado la solicitud..
        /// </summary>
        public static string WorkLeaveNoteRequestApproved {
            get {
                return ResourceManager.GetString("WorkLeaveNoteRequestApproved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Se ha denegado la solicitud..
        /// </summary>
        public static string WorkLeaveNoteRequestDenied {
            get {
                return ResourceManager.GetString("WorkLeaveNoteRequestDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La ausencia está marcada como borrada..
        /// </summary>
        public static string WorkLeaveNoteUnDeleted {
            get {
                return ResourceManager.GetString("WorkLeaveNoteUnDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Se han guardado los datos..
        /// </summary>
        public static string WorkLeaveNoteUpdated {
            get {
                return ResourceManager.GetString("WorkLeaveNoteUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No puedes cambiar las horas de inicio y fin. Solo se pueden solicitar horas en un dia determinado..
        /// </summary>
        public static string WorkLeavePropertyNotEditableException {
            get {
                return ResourceManager.GetString("WorkLeavePropertyNotEditableException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Solicitado.
        /// </summary>
        public static string WorkLeaveRequest {
            get {
                return ResourceManager.GetString("WorkLeaveRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Todas las solicitudes.
        /// </summary>
        public static string WorkLeaveRequestAll {
            get {
                return ResourceManager.GetString("WorkLeaveRequestAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Aprobadas.
        /// </summary>
        public static string WorkLeaveRequestApproved {
            get {
                return ResourceManager.GetString("WorkLeaveRequestApproved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Borradas.
        /// </summary>
        public static string WorkLeaveRequestDeleted {
            get {
                return ResourceManager.GetString("WorkLeaveRequestDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Denegadas.
        /// </summary>
        public static string WorkLeaveRequestDenied {
            get {
                return ResourceManager.GetString("WorkLeaveRequestDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La solicitud no existe..
        /// </summary>
        public static string WorkLeaveRequestIsNullException {
            get {
                return ResourceManager.GetString("WorkLeaveRequestIsNullException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Justificante remitido.
        /// </summary>
        public static string WorkLeaveRequestListPage_JustificationSubmittedText {
            get {
                return ResourceManager.GetString("WorkLeaveRequestListPage_JustificationSubmittedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El periodo de ausencias se solapa con alguna que ya tienes..
        /// </summary>
        public static string WorkLeaveRequestOverlapsOthersException {
            get {
                return ResourceManager.GetString("WorkLeaveRequestOverlapsOthersException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Requerida.
        /// </summary>
        public static string WorkLeaveRequestStatus_Request {
            get {
                return ResourceManager.GetString("WorkLeaveRequestStatus_Request", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Aprobada.
        /// </summary>
        public static string WorkLeaveRequestStatus_RequestApproved {
            get {
                return ResourceManager.GetString("WorkLeaveRequestStatus_RequestApproved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Solicitud de petición de borrado.
        /// </summary>
        public static string WorkLeaveRequestStatus_RequestDelete {
            get {
                return ResourceManager.GetString("WorkLeaveRequestStatus_RequestDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Denegada.
        /// </summary>
        public static string WorkLeaveRequestStatus_RequestDenied {
            get {
                return ResourceManager.GetString("WorkLeaveRequestStatus_RequestDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Descargar como.
        /// </summary>
        public static string WorkLeavesList_Description {
            get {
                return ResourceManager.GetString("WorkLeavesList_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Directorio de Descargas/ChronosTemp.
        /// </summary>
        public static string WorkLeavesList_Description2 {
            get {
                return ResourceManager.GetString("WorkLeavesList_Description2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Archivos subidos..
        /// </summary>
        public static string WorkLeavesList_Subtitle {
            get {
                return ResourceManager.GetString("WorkLeavesList_Subtitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Solicitado por el usuario.
        /// </summary>
        public static string WorkLeavesRequestEditPage_ByTheUser {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_ByTheUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Duración.
        /// </summary>
        public static string WorkLeavesRequestEditPage_Duration {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_Duration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La fecha de inicio y fin no pueden estar vacías y deben estar correlacionadas..
        /// </summary>
        public static string WorkLeavesRequestEditPage_ErrorDates {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_ErrorDates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No consumido.
        /// </summary>
        public static string WorkLeavesRequestEditPage_IsNotPaidDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_IsNotPaidDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Consumido.
        /// </summary>
        public static string WorkLeavesRequestEditPage_IsPaidDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_IsPaidDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Por días.
        /// </summary>
        public static string WorkLeavesRequestEditPage_IsPerDaysDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_IsPerDaysDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Por horas.
        /// </summary>
        public static string WorkLeavesRequestEditPage_IsPerHoursDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_IsPerHoursDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Modificado por aprobador.
        /// </summary>
        public static string WorkLeavesRequestEditPage_Modified {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_Modified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Nombre.
        /// </summary>
        public static string WorkLeavesRequestEditPage_Name {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El nombre está vacio..
        /// </summary>
        public static string WorkLeavesRequestEditPage_NameRequired {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_NameRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Notas.
        /// </summary>
        public static string WorkLeavesRequestEditPage_Notes {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Notas para el aprobador.
        /// </summary>
        public static string WorkLeavesRequestEditPage_NotesToApprovers {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_NotesToApprovers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Debe introducir la fecha de inicio y fin. .
        /// </summary>
        public static string WorkLeavesRequestEditPage_NoWorkleaveTypesDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_NoWorkleaveTypesDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No puede crear ausencias con estas fechas.
        /// </summary>
        public static string WorkLEavesRequestEditPage_NoWorkleaveTypesTitle {
            get {
                return ResourceManager.GetString("WorkLEavesRequestEditPage_NoWorkleaveTypesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Estado.
        /// </summary>
        public static string WorkLeavesRequestEditPage_StatusText {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_StatusText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Debe seleccionar una opción válida en el listado de tipos de ausencia..
        /// </summary>
        public static string WorkLeavesRequestEditPage_TypeRequired {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_TypeRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fecha de fin.
        /// </summary>
        public static string WorkLeavesRequestEditPage_WorkLeaveEnd {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_WorkLeaveEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fecha de inicio.
        /// </summary>
        public static string WorkLeavesRequestEditPage_WorkLeaveStart {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_WorkLeaveStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Tipo de ausencia.
        /// </summary>
        public static string WorkLeavesRequestEditPage_WorkLeaveType {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_WorkLeaveType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El tipo de petición se calcula en base a los turnos e imputaciones de tiempo del calendario laboral del empleado..
        /// </summary>
        public static string WorkLeavesRequestEditPage_WorkLeaveTypeExplanation {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_WorkLeaveTypeExplanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Consumido.
        /// </summary>
        public static string WorkLeavesRequestListPage_IsPaid {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_IsPaid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Para añadir una nueva petición pulsa el botón de la parte inferior..
        /// </summary>
        public static string WorkLeavesRequestListPage_NoHolidaysRequestDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_NoHolidaysRequestDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No se han realizado peticiones en el año seleccionado.
        /// </summary>
        public static string WorkLeavesRequestListPage_NoHolidaysRequestTitle {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_NoHolidaysRequestTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No consumido.
        /// </summary>
        public static string WorkLeavesRequestListPage_NotIsPaid {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_NotIsPaid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fecha de la solicitud.
        /// </summary>
        public static string WorkLeavesRequestListPage_RequestedDateText {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_RequestedDateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Se marcarán como Eliminada..
        /// </summary>
        public static string WorkLeavesRequestListPage_RequestWillBeDeleted {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_RequestWillBeDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Marcar las solicitudes de usuario como.
        /// </summary>
        public static string WorkLeavesRequestListPage_Status {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Ausencias y vacaciones.
        /// </summary>
        public static string WorkLeavesRequestListPage_Title {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Para eliminar la petición debe entrar en edición y marcar su estado como &apos;Eliminar&apos;. Como solicitante no podrás eliminar peticiones que no has hecho.
        ///Recibirás la petición en tu fichero Pendientes y podrás marcarla como eliminada..
        /// </summary>
        public static string WorkLeavesRequestListPage_ToDeleteStatusShouldBeDeleted {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_ToDeleteStatusShouldBeDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Año.
        /// </summary>
        public static string WorkLeavesRequestListPage_Year {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_Year", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Detalle de la ausencia.
        /// </summary>
        public static string WorkLeavesRequestManageEditPage_Description {
            get {
                return ResourceManager.GetString("WorkLeavesRequestManageEditPage_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Ausencia justificada.
        /// </summary>
        public static string WorkLeavesRequestManageEditPage_Justified {
            get {
                return ResourceManager.GetString("WorkLeavesRequestManageEditPage_Justified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Edición de petición.
        /// </summary>
        public static string WorkLeavesRequestManageEditPage_Title {
            get {
                return ResourceManager.GetString("WorkLeavesRequestManageEditPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Justificar.
        /// </summary>
        public static string WorkLeavesRequestManageListPage_Justify {
            get {
                return ResourceManager.GetString("WorkLeavesRequestManageListPage_Justify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No justificar.
        /// </summary>
        public static string WorkLeavesRequestManageListPage_NotJustify {
            get {
                return ResourceManager.GetString("WorkLeavesRequestManageListPage_NotJustify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Solicitado por.
        /// </summary>
        public static string WorkLeavesRequestManageListPage_RequestedBy {
            get {
                return ResourceManager.GetString("WorkLeavesRequestManageListPage_RequestedBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Ausencias y vacaciones pendientes.
        /// </summary>
        public static string WorkLeavesRequestManageListPage_Title {
            get {
                return ResourceManager.GetString("WorkLeavesRequestManageListPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Detalle de la petición.
        /// </summary>
        public static string WorkLeavesRequestPage_EditDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestPage_EditDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Detalle de la petición.
        /// </summary>
        public static string WorkLeavesRequestPage_NewDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestPage_NewDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Petición de ausencias/vacaciones.
        /// </summary>
        public static string WorkLeavesRequestPage_Title {
            get {
                return ResourceManager.GetString("WorkLeavesRequestPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Informe de tiempo en proyectos.
        /// </summary>
        public static string WorkSummaryReport_Title {
            get {
                return ResourceManager.GetString("WorkSummaryReport_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Información.
        /// </summary>
        public static string WorkSummaryReport_Title2 {
            get {
                return ResourceManager.GetString("WorkSummaryReport_Title2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Debes tener la suscripción activa..
        /// </summary>
        public static string YearSubscription {
            get {
                return ResourceManager.GetString("YearSubscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Sí.
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
