namespace RalleLia.Resources {
    /// <summary>
    ///   Classe de ressource fortement typée, destinée à la recherche de chaînes localisées, etc.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    public partial class AppResources_fr {
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No hay ningún responsable. Para continuar por favor añade mínimo un responsable a tu cuenta en el menú &lt;b&gt;Mi empresa&lt;/b&gt;..
        /// </summary>
        public static string HolidaysPoliciesListPage_NoCustomersTitle {
            get {
                return ResourceManager.GetString("HolidaysPoliciesListPage_NoCustomersTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No hay Políticas de Días Festivos.
        /// </summary>
        public static string HolidaysPoliciesListPage_NoHolidaysPoliciesDescription {
            get {
                return ResourceManager.GetString("HolidaysPoliciesListPage_NoHolidaysPoliciesDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Para añadir Políticas de Días Festivos necesitas estar registrado como Supervisor..
        /// </summary>
        public static string HolidaysPoliciesListPage_NoHolidaysPoliciesTitle {
            get {
                return ResourceManager.GetString("HolidaysPoliciesListPage_NoHolidaysPoliciesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Días Festivos.
        /// </summary>
        public static string HolidaysPoliciesListPage_Title {
            get {
                return ResourceManager.GetString("HolidaysPoliciesListPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Toda la información se eliminará de forma definitiva, ¿deseas continuar?.
        /// </summary>
        public static string HolidaysPoliciesPage_AllInformationWillBeDeleted {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_AllInformationWillBeDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aprobadores.
        /// </summary>
        public static string HolidaysPoliciesPage_Approvers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Approvers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Elije qué Supervisores podrán aprobar una henta de dias festivos de los usuarios.
        /// </summary>
        public static string HolidaysPoliciesPage_ApproversPlaceholder {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_ApproversPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aplicable a.
        /// </summary>
        public static string HolidaysPoliciesPage_AssignedUsers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_AssignedUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Elije a qué usuarios se les aplicará esta política.
        /// </summary>
        public static string HolidaysPoliciesPage_AssignedUsersPlaceholder {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_AssignedUsersPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hay dias de vacciones y/o dias marcos con una petición asociada y no se pude eliminar. Para eliminar esta política primero hay que eliminar las peticiones asociadas..
        /// </summary>
        public static string HolidaysPoliciesPage_CannotDeleteRequestsAssociated {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_CannotDeleteRequestsAssociated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Eliminar.
        /// </summary>
        public static string HolidaysPoliciesPage_Delete {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Descripción (opcional).
        /// </summary>
        public static string HolidaysPoliciesPage_Description {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No has especificado Nombre..
        /// </summary>
        public static string HolidaysPoliciesPage_EnterPolicyName {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_EnterPolicyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ya existe una Política de Días Festivos con este nombre. Por favor especifique un nuevo nombre..
        /// </summary>
        public static string HolidaysPoliciesPage_EnterPolicyNameDuplicate {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_EnterPolicyNameDuplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Días máximos por año solicitados por los trabajadores..
        /// </summary>
        public static string HolidaysPoliciesPage_EnterTotalDaysPerYear {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_EnterTotalDaysPerYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à El número de días totales por año debe ser mayor que cero..
        /// </summary>
        public static string HolidaysPoliciesPage_EnterTotalDaysPerYearGreaterThan {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_EnterTotalDaysPerYearGreaterThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tipología Días Festivos.
        /// </summary>
        public static string HolidaysPoliciesPage_HolidaysType {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_HolidaysType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Válido desde.
        /// </summary>
        public static string HolidaysPoliciesPage_HolidaysValidity {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_HolidaysValidity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Debe ser rellenado.
        /// </summary>
        public static string HolidaysPoliciesPage_IsNotEmpty {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_IsNotEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No has añadido aprobadores a la política. Cualquier Supervisor podrá aprobar la baja de los usuarios. ¿Deseas continuar?.
        /// </summary>
        public static string HolidaysPoliciesPage_NoApproversSelected {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_NoApproversSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Días Trabajados.
        /// </summary>
        public static string HolidaysPoliciesPage_PickerHolidaysType {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à El día &apos;{0}&apos; de cada mes.
        /// </summary>
        public static string HolidaysPoliciesPage_PickerHolidaysValidityDay {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysValidityDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à El día &apos;{0}&apos; de cada mes del &apos;{1}&apos;.
        /// </summary>
        public static string HolidaysPoliciesPage_PickerHolidaysValidityDayAndMonth {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysValidityDayAndMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à El mes del &apos;{0}&apos;.
        /// </summary>
        public static string HolidaysPoliciesPage_PickerHolidaysValidityMonth {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysValidityMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à El año de &apos;{0}&apos;.
        /// </summary>
        public static string HolidaysPoliciesPage_PickerHolidaysValidityYear {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysValidityYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nombre.
        /// </summary>
        public static string HolidaysPoliciesPage_PolicyName {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PolicyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Indica un nombre que identifique esta política.
        /// </summary>
        public static string HolidaysPoliciesPage_PolicyNamePlaceholder {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PolicyNamePlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guardar.
        /// </summary>
        public static string HolidaysPoliciesPage_Save {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guardar y continuar.
        /// </summary>
        public static string HolidaysPoliciesPage_SaveAndContinue {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SaveAndContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Quieres guardar esta política y volver al menú. Las políticas creadas podrán asignarse a usuarios de uno en uno desde el menú del usuario.
        ///Desde aquí, al editar una política de días festivos, puedes borrar los cambios pendientes o asignar  a usuarios que están añadidos a la su.
        /// </summary>
        public static string HolidaysPoliciesPage_SaveAndContinueDescription {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SaveAndContinueDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cambios aplicados correctamente..
        /// </summary>
        public static string HolidaysPoliciesPage_SaveSuccessfully {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SaveSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seleccionar Supervisores.
        /// </summary>
        public static string HolidaysPoliciesPage_SelectApprovers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SelectApprovers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seleccionar Trabajadores.
        /// </summary>
        public static string HolidaysPoliciesPage_SelectUsers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SelectUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Política de Días Festivos.
        /// </summary>
        public static string HolidaysPoliciesPage_Title {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Máximo días al año.
        /// </summary>
        public static string HolidaysPoliciesPage_TotalDaysPerYear {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_TotalDaysPerYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Máximo de días festivos que pueden solicitar los trabajadores al año.
        /// </summary>
        public static string HolidaysPoliciesPage_TotalDaysPerYearPlaceholder {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_TotalDaysPerYearPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Los usuarios con los Ids siguientes: {0}, tienen solicitudes aprobadas o a la espera de aprobación superiores al valor máximo de esta política. Por favor edita esas solicitudes desde el menú del usuario si quieres guardar los cambios..
        /// </summary>
        public static string HolidaysPoliciesPage_UserIdsExceedMaxDays {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_UserIdsExceedMaxDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Los usuarios con los Ids siguientes: {0}, tienen solicitudes de días festivos aprobadas o a la espera de aprobación, y que están fuera de la ventana de validez de res políticas. Por favor revisa esas solicitudes si quieres continuar..
        /// </summary>
        public static string HolidaysPoliciesPage_UserIdsHolidayTypeChanges {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_UserIdsHolidayTypeChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Los usuarios con los Ids siguientes tienen solicitudes que exceden la fecha límite: {0}. Por favor cambia esas solicitudes fuera del marco de esta política desde el menú del usuario y vuelve a intentar guardar el cambio..
        /// </summary>
        public static string HolidaysPoliciesPage_UserIdsRequestExceedMaxDate {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_UserIdsRequestExceedMaxDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sin aprobador.
        /// </summary>
        public static string HolidaysPoliciesPage_WithoutApprovers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_WithoutApprovers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aprobadores.
        /// </summary>
        public static string HolidaysPoliciesSelectApprovers_Title {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectApprovers_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aplicable a.
        /// </summary>
        public static string HolidaysPoliciesSelectAssignedUsers_Title {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectAssignedUsers_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mostrar más días.
        /// </summary>
        public static string HolidaysPoliciesSelectPage_MoreDays {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectPage_MoreDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mostrar más opciones.
        /// </summary>
        public static string HolidaysPoliciesSelectPage_MorePolicies {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectPage_MorePolicies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No has añadido trabajadores que dependan de ti. Para continuar por favor añádelos de forma individual en la ficha de usuario..
        /// </summary>
        public static string HolidaysPoliciesSelectPage_NoUsersTitle {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectPage_NoUsersTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La Política de días festivos {0} tiene solicitudes asociadas y no se puede eliminar..
        /// </summary>
        public static string HolidaysPolicyCannotDeleteRequestsAssociatedException {
            get {
                return ResourceManager.GetString("HolidaysPolicyCannotDeleteRequestsAssociatedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error inesperado. La Política de días festivos es NULL..
        /// </summary>
        public static string HolidaysPolicyIsNULLException {
            get {
                return ResourceManager.GetString("HolidaysPolicyIsNULLException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Esta solicitud contiene unos días que no respetan la mínima duración requerida por su política y no puede ser guardada. Por favor elimina o modifica esos días..
        /// </summary>
        public static string HolidaysRequestBelowMinDayException {
            get {
                return ResourceManager.GetString("HolidaysRequestBelowMinDayException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Los días marcados para eliminar han sido modificados. Por favor refresca la página y vuelve a intentarlo..
        /// </summary>
        public static string HolidaysRequestDeleteModifiedRequestException {
            get {
                return ResourceManager.GetString("HolidaysRequestDeleteModifiedRequestException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Esta solicitud contiene días marcados para eliminar y el propietario ya ha recibido una aprobación parcial. No se pude guardar. Por favor pide al propietario que anule la aprobación o elimina los días. A continuación ya podrás guardarlos..
        /// </summary>
        public static string HolidaysRequestIsAlreadyApprovedException {
            get {
                return ResourceManager.GetString("HolidaysRequestIsAlreadyApprovedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error inesperado. La Solicitud es NULL..
        /// </summary>
        public static string HolidaysRequestIsNULLException {
            get {
                return ResourceManager.GetString("HolidaysRequestIsNULLException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Te quedan.
        /// </summary>
        public static string HolidaysRequestListPage_DaysLeft {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_DaysLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error inesperado. La Solicitud es NULL..
        /// </summary>
        public static string HolidaysRequestListPage_HolidaysRequestIsNULLException {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_HolidaysRequestIsNULLException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sin política asignada.
        /// </summary>
        public static string HolidaysRequestListPage_NoHolidaysPolicy {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoHolidaysPolicy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contacta con tu gestor para que te asigne una política de días festivos o consulta tu convenio.
        /// </summary>
        public static string HolidaysRequestListPage_NoHolidaysPolicyMessage {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoHolidaysPolicyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parece que no has pedido días todavía. Continua para crear una nueva solicitud de días festivos o elige otro año arriba a la derecha..
        /// </summary>
        public static string HolidaysRequestListPage_NoHolidaysRequestDescription {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoHolidaysRequestDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No hay días festivos que mostrar..
        /// </summary>
        public static string HolidaysRequestListPage_NoHolidaysRequestTitle {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoHolidaysRequestTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à El número de días solicitados es superior al restante disponible. Por favor, solicita como máximo el número de días restantes que se muestra en la parte superior. 
        ///
        ///Si crees que es un error, habla con tu gestor para cambiar el ajuste de tu política..
        /// </summary>
        public static string HolidaysRequestListPage_NoMoreHolidaysError {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoMoreHolidaysError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fecha Solicitada.
        /// </summary>
        public static string HolidaysRequestListPage_RequestedDateText {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_RequestedDateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Estado.
        /// </summary>
        public static string HolidaysRequestListPage_RequestStatusText {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_RequestStatusText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Días festivos.
        /// </summary>
        public static string HolidaysRequestListPage_Title {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Año.
        /// </summary>
        public static string HolidaysRequestListPage_Year {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_Year", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Esta solicitud contiene unos días que exceden el valor máximo anual permitido por su política y no pueden ser guardados. Por favor elimina o modifica esos días..
        /// </summary>
        public static string HolidaysRequestMaxDaysPolicyExceededException {
            get {
                return ResourceManager.GetString("HolidaysRequestMaxDaysPolicyExceededException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Esta solicitud contiene unos días que exceden la fecha máxima permitida por su política y no pueden ser guardados. Por favor elimina o modifica esos días..
        /// </summary>
        public static string HolidaysRequestMaxValidDateExceededException {
            get {
                return ResourceManager.GetString("HolidaysRequestMaxValidDateExceededException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aviso.
        /// </summary>
        public static string HolidaysRequestNoteType_Information {
            get {
                return ResourceManager.GetString("HolidaysRequestNoteType_Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Solicitud.
        /// </summary>
        public static string HolidaysRequestNoteType_Request {
            get {
                return ResourceManager.GetString("HolidaysRequestNoteType_Request", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Solicitud Aprobada.
        /// </summary>
        public static string HolidaysRequestNoteType_RequestApproved {
            get {
                return ResourceManager.GetString("HolidaysRequestNoteType_RequestApproved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Solicitud Denegada.
        /// </summary>
        public static string HolidaysRequestNoteType_RequestDenied {
            get {
                return ResourceManager.GetString("HolidaysRequestNoteType_RequestDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Esta solicitud contiene días en los que se registró el tiempo de trabajo previamente y no puede ser guardada. Por favor elimina o modifica esos días..
        /// </summary>
        public static string HolidaysRequestOverlapsTimeRecordsException {
            get {
                return ResourceManager.GetString("HolidaysRequestOverlapsTimeRecordsException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Toda tu solicitud se eliminará de forma definitiva, ¿deseas continuar?.
        /// </summary>
        public static string HolidaysRequestPage_AllInformationWillBeDeleted {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_AllInformationWillBeDeleted", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à días festivos que te quedan para este año..
        /// </summary>
        public static string HolidaysRequestPage_DaysLeftText {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_DaysLeftText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No has seleccionado ningún día a solicitar. Por favor usa la herramienta que se muestra en el calendario de abajo para seleccionar los días..
        /// </summary>
        public static string HolidaysRequestPage_DaysNotSelected {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_DaysNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Eliminar.
        /// </summary>
        public static string HolidaysRequestPage_Delete {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La solicitud no se ha podido eliminar. Por favor verifica tu conexión a internet y vuelve a intentarlo..
        /// </summary>
        public static string HolidaysRequestPage_DeleteError {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_DeleteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Descripción (opcional).
        /// </summary>
        public static string HolidaysRequestPage_Description {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Esta solicitud ya ha sido aprobada o denegada y el estado no se puede volver a cambiar. Puedes continuar visualizando los cambios..
        /// </summary>
        public static string HolidaysRequestPage_ForbiddenByStatus {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_ForbiddenByStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à días festivos.
        /// </summary>
        public static string HolidaysRequestPage_HolidaysText {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_HolidaysText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes.
        /// </summary>
        public static string HolidaysRequestPage_Month {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nota.
        /// </summary>
        public static string HolidaysRequestPage_Note {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Note", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Notas añadidas anteriormente..
        /// </summary>
        public static string HolidaysRequestPage_NoteToApprovers {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_NoteToApprovers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lista de Notas.
        /// </summary>
        public static string HolidaysRequestPage_NoteToApproversListTitle {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_NoteToApproversListTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Observaciones (aparecerán a continuación junto con la fecha).
        /// </summary>
        public static string HolidaysRequestPage_NoteToApproversPlaceholder {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_NoteToApproversPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Solicitud enviada correctamente..
        /// </summary>
        public static string HolidaysRequestPage_RequestSentSuccessfully {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_RequestSentSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guardar.
        /// </summary>
        public static string HolidaysRequestPage_Save {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guardar y continuar.
        /// </summary>
        public static string HolidaysRequestPage_SaveAndContinue {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_SaveAndContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Quieres guardar esta petición y volver al menú..
        /// </summary>
        public static string HolidaysRequestPage_SaveAndContinueDescription {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_SaveAndContinueDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Días festivos.
        /// </summary>
        public static string HolidaysRequestPage_Title {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Calendario.
        /// </summary>
        public static string HolidaysRequestPage_YearCalendar {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_YearCalendar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Días Festivos.
        /// </summary>
        public static string HolidaysRequestPage_YearHolidays {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_YearHolidays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Esta solicitud contiene unos días que ya habían sido solicitados días atrás y no pueden volver a ser guardados. Por favor elimina o modifica esos días..
        /// </summary>
        public static string HolidaysRequestRequestedDaysAlreadyRequestedException {
            get {
                return ResourceManager.GetString("HolidaysRequestRequestedDaysAlreadyRequestedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Conflicto.
        /// </summary>
        public static string HolidaysRequestStatus_Conflict {
            get {
                return ResourceManager.GetString("HolidaysRequestStatus_Conflict", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pendiente Aprobación.
        /// </summary>
        public static string HolidaysRequestStatus_Request {
            get {
                return ResourceManager.GetString("HolidaysRequestStatus_Request", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aprobado.
        /// </summary>
        public static string HolidaysRequestStatus_RequestApproved {
            get {
                return ResourceManager.GetString("HolidaysRequestStatus_RequestApproved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Denegado.
        /// </summary>
        public static string HolidaysRequestStatus_RequestDenied {
            get {
                return ResourceManager.GetString("HolidaysRequestStatus_RequestDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Esta solicitud contiene sábado o domingo como dos días abarcados por el concepto Días Trabajados y no ha sido guardada. Por favor eliminas el sábado y/o domingo de la solicitud y guarda unicamente los días laborables..
        /// </summary>
        public static string HolidaysRequestWorkingDaysNotSeletedException {
            get {
                return ResourceManager.GetString("HolidaysRequestWorkingDaysNotSeletedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Días Naturales.
        /// </summary>
        public static string HolidaysType_CalendarDay {
            get {
                return ResourceManager.GetString("HolidaysType_CalendarDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Días Trabajados.
        /// </summary>
        public static string HolidaysType_WorkingDay {
            get {
                return ResourceManager.GetString("HolidaysType_WorkingDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ¿Deseas marcar todos como leídos?. No podrás revertirlo..
        /// </summary>
        public static string InAppNotificationList_ConfirmMarkAllRead {
            get {
                return ResourceManager.GetString("InAppNotificationList_ConfirmMarkAllRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ¿Deseas marcar como leída esta actuación? Todos los gestores involucrados serán avisados.
        /// </summary>
        public static string InAppNotificationList_MarkRead {
            get {
                return ResourceManager.GetString("InAppNotificationList_MarkRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No hay actuaciones pendientes..
        /// </summary>
        public static string InAppNotificationsPage_NoPendingNotifications {
            get {
                return ResourceManager.GetString("InAppNotificationsPage_NoPendingNotifications", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Actuaciones.
        /// </summary>
        public static string InAppNotificationsPage_Title {
            get {
                return ResourceManager.GetString("InAppNotificationsPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Descargando detalle.
        /// </summary>
        public static string InAppNotificationsPageDetail_DownloadingDetail {
            get {
                return ResourceManager.GetString("InAppNotificationsPageDetail_DownloadingDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Detalle.
        /// </summary>
        public static string InAppNotificationsPageDetail_Title {
            get {
                return ResourceManager.GetString("InAppNotificationsPageDetail_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à FR.
        /// </summary>
        public static string LanguageCode {
            get {
                return ResourceManager.GetString("LanguageCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à El Gestor {0} no se ha podido eliminar porqué es el único gestor asociado a esta cuenta..
        /// </summary>
        public static string LastManagerInAccountException {
            get {
                return ResourceManager.GetString("LastManagerInAccountException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cargando Condiciones Generales de la Historia Laboral Digital....
        /// </summary>
        public static string LegalConditionsDoc_LoadingConditions {
            get {
                return ResourceManager.GetString("LegalConditionsDoc_LoadingConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Condiciones Generales.
        /// </summary>
        public static string LegalConditionsDoc_Title {
            get {
                return ResourceManager.GetString("LegalConditionsDoc_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cargando....
        /// </summary>
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Preparándote para la felicidad....
        /// </summary>
        public static string Loading_Title {
            get {
                return ResourceManager.GetString("Loading_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Iniciando sesión....
        /// </summary>
        public static string Logging {
            get {
                return ResourceManager.GetString("Logging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ¿Aún no estás registrado?.
        /// </summary>
        public static string Login_DontHaveAccount {
            get {
                return ResourceManager.GetString("Login_DontHaveAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Correo electrónico *.
        /// </summary>
        public static string Login_Email {
            get {
                return ResourceManager.GetString("Login_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La dirección de correo electrónico no es correcta..
        /// </summary>
        public static string Login_EmailIncorrect {
            get {
                return ResourceManager.GetString("Login_EmailIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Se necesita una dirección de correo electrónico..
        /// </summary>
        public static string Login_EmailRequired {
            get {
                return ResourceManager.GetString("Login_EmailRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Example.
        /// </summary>
        public static string Login_Example {
            get {
                return ResourceManager.GetString("Login_Example", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ¿Olvidaste tu contraseña?.
        /// </summary>
        public static string Login_ForgotPassword {
            get {
                return ResourceManager.GetString("Login_ForgotPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La aplicación no ha podido contactar con el servidor. Reinicia la aplicación y reintenta la operación para iniciar sesión..
        /// </summary>
        public static string Login_GeneralException {
            get {
                return ResourceManager.GetString("Login_GeneralException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à El nombre de usuario o la contraseña no son válidos..
        /// </summary>
        public static string Login_InvalidUserNameOrPassword {
            get {
                return ResourceManager.GetString("Login_InvalidUserNameOrPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Iniciar Sesión.
        /// </summary>
        public static string Login_Login {
            get {
                return ResourceManager.GetString("Login_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ¿Necesitas ayuda?.
        /// </summary>
        public static string Login_NeedHelp {
            get {
                return ResourceManager.GetString("Login_NeedHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contraseña *.
        /// </summary>
        public static string Login_Password {
            get {
                return ResourceManager.GetString("Login_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Recuperar mi contraseña.
        /// </summary>
        public static string Login_PasswordChange {
            get {
                return ResourceManager.GetString("Login_PasswordChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No coinciden.
        /// </summary>
        public static string Login_PasswordDoNotMatch {
            get {
                return ResourceManager.GetString("Login_PasswordDoNotMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ha habido un error actualizando sus datos. Por favor repita el proceso de nuevo..
        /// </summary>
        public static string Login_PasswordError {
            get {
                return ResourceManager.GetString("Login_PasswordError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La contraseña contiene caracteres no válidos..
        /// </summary>
        public static string Login_PasswordInvalidCharacters {
            get {
                return ResourceManager.GetString("Login_PasswordInvalidCharacters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La contraseña no tiene suficiente longitud. Se necesitan mínimo 6 caracteres..
        /// </summary>
        public static string Login_PasswordNotLengthEnough {
            get {
                return ResourceManager.GetString("Login_PasswordNotLengthEnough", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Se ha perdido intentando establecer el entorno de seguridad.
        ///Por favor, vuelve a intentarlo en unos minutos..
        /// </summary>
        public static string Login_ProblemEstablishSecurityEnvironment {
            get {
                return ResourceManager.GetString("Login_ProblemEstablishSecurityEnvironment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No hay conexión a Internet..
        /// </summary>
        public static string Login_ProblemNoInternetConnection {
            get {
                return ResourceManager.GetString("Login_ProblemNoInternetConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Regístrate Gratis.
        /// </summary>
        public static string Login_RegisterFree {
            get {
                return ResourceManager.GetString("Login_RegisterFree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reintentar.
        /// </summary>
        public static string Login_Retry {
            get {
                return ResourceManager.GetString("Login_Retry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chronos.
        /// </summary>
        public static string Login_Title {
            get {
                return ResourceManager.GetString("Login_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gestionar.
        /// </summary>
        public static string Manage {
            get {
                return ResourceManager.GetString("Manage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manager.
        /// </summary>
        public static string Manager {
            get {
                return ResourceManager.GetString("Manager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mapa.
        /// </summary>
        public static string Map {
            get {
                return ResourceManager.GetString("Map", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Calendario.
        /// </summary>
        public static string Menu_Calendar {
            get {
                return ResourceManager.GetString("Menu_Calendar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Panel de mando.
        /// </summary>
        public static string Menu_Dashboard {
            get {
                return ResourceManager.GetString("Menu_Dashboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Descubre Premium.
        /// </summary>
        public static string Menu_DiscoverPremium {
            get {
                return ResourceManager.GetString("Menu_DiscoverPremium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Usuarios.
        /// </summary>
        public static string Menu_Employees {
            get {
                return ResourceManager.GetString("Menu_Employees", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mi empresa.
        /// </summary>
        public static string Menu_Enterprise {
            get {
                return ResourceManager.GetString("Menu_Enterprise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ayuda.
        /// </summary>
        public static string Menu_Help {
            get {
                return ResourceManager.GetString("Menu_Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Licencias.
        /// </summary>
        public static string Menu_Licences {
            get {
                return ResourceManager.GetString("Menu_Licences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cerrar sesión.
        /// </summary>
        public static string Menu_Logout {
            get {
                return ResourceManager.GetString("Menu_Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mi PIN.
        /// </summary>
        public static string Menu_Pin {
            get {
                return ResourceManager.GetString("Menu_Pin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Procedimientos.
        /// </summary>
        public static string Menu_Procedures {
            get {
                return ResourceManager.GetString("Menu_Procedures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mi Perfil.
        /// </summary>
        public static string Menu_Profile {
            get {
                return ResourceManager.GetString("Menu_Profile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informes.
        /// </summary>
        public static string Menu_Reports {
            get {
                return ResourceManager.GetString("Menu_Reports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Buscador.
        /// </summary>
        public static string Menu_Search {
            get {
                return ResourceManager.GetString("Menu_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Registro de tiempos.
        /// </summary>
        public static string Menu_TimeRecord {
            get {
                return ResourceManager.GetString("Menu_TimeRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Validar.
        /// </summary>
        public static string Menu_Validate {
            get {
                return ResourceManager.GetString("Menu_Validate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nosotros.
        /// </summary>
        public static string Menu_WeHearYou {
            get {
                return ResourceManager.GetString("Menu_WeHearYou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Días Laborables.
        /// </summary>
        public static string Menu_Workdays {
            get {
                return ResourceManager.GetString("Menu_Workdays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Abril.
        /// </summary>
        public static string Month_April {
            get {
                return ResourceManager.GetString("Month_April", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Agosto.
        /// </summary>
        public static string Month_August {
            get {
                return ResourceManager.GetString("Month_August", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Diciembre.
        /// </summary>
        public static string Month_December {
            get {
                return ResourceManager.GetString("Month_December", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Febrero.
        /// </summary>
        public static string Month_February {
            get {
                return ResourceManager.GetString("Month_February", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enero.
        /// </summary>
        public static string Month_January {
            get {
                return ResourceManager.GetString("Month_January", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Julio.
        /// </summary>
        public static string Month_July {
            get {
                return ResourceManager.GetString("Month_July", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Junio.
        /// </summary>
        public static string Month_June {
            get {
                return ResourceManager.GetString("Month_June", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Marzo.
        /// </summary>
        public static string Month_March {
            get {
                return ResourceManager.GetString("Month_March", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mayo.
        /// </summary>
        public static string Month_May {
            get {
                return ResourceManager.GetString("Month_May", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Noviembre.
        /// </summary>
        public static string Month_November {
            get {
                return ResourceManager.GetString("Month_November", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Octubre.
        /// </summary>
        public static string Month_October {
            get {
                return ResourceManager.GetString("Month_October", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Septiembre.
        /// </summary>
        public static string Month_September {
            get {
                return ResourceManager.GetString("Month_September", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Abr.
        /// </summary>
        public static string MonthAbb_April {
            get {
                return ResourceManager.GetString("MonthAbb_April", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ago.
        /// </summary>
        public static string MonthAbb_August {
            get {
                return ResourceManager.GetString("MonthAbb_August", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dic.
        /// </summary>
        public static string MonthAbb_December {
            get {
                return ResourceManager.GetString("MonthAbb_December", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Feb.
        /// </summary>
        public static string MonthAbb_February {
            get {
                return ResourceManager.GetString("MonthAbb_February", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ene.
        /// </summary>
        public static string MonthAbb_January {
            get {
                return ResourceManager.GetString("MonthAbb_January", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Jul.
        /// </summary>
        public static string MonthAbb_July {
            get {
                return ResourceManager.GetString("MonthAbb_July", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Jun.
        /// </summary>
        public static string MonthAbb_June {
            get {
                return ResourceManager.GetString("MonthAbb_June", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mar.
        /// </summary>
        public static string MonthAbb_March {
            get {
                return ResourceManager.GetString("MonthAbb_March", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à May.
        /// </summary>
        public static string MonthAbb_May {
            get {
                return ResourceManager.GetString("MonthAbb_May", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nov.
        /// </summary>
        public static string MonthAbb_November {
            get {
                return ResourceManager.GetString("MonthAbb_November", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Oct.
        /// </summary>
        public static string MonthAbb_October {
            get {
                return ResourceManager.GetString("MonthAbb_October", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sep.
        /// </summary>
        public static string MonthAbb_September {
            get {
                return ResourceManager.GetString("MonthAbb_September", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes.
        /// </summary>
        public static string MonthSubscription {
            get {
                return ResourceManager.GetString("MonthSubscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No hay ningún usuario seleccionado..
        /// </summary>
        public static string MultiSelectUsersPage_NoUsersSelected {
            get {
                return ResourceManager.GetString("MultiSelectUsersPage_NoUsersSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seleccionar todos.
        /// </summary>
        public static string MultiSelectUsersPage_SelectAll {
            get {
                return ResourceManager.GetString("MultiSelectUsersPage_SelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selecciona usuarios.
        /// </summary>
        public static string MultiSelectUsersPage_Title {
            get {
                return ResourceManager.GetString("MultiSelectUsersPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Deseleccionar todos.
        /// </summary>
        public static string MultiSelectUsersPage_UnSelectAll {
            get {
                return ResourceManager.GetString("MultiSelectUsersPage_UnSelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fecha.
        /// </summary>
        public static string MyCalendarHolidaysPage_Date {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Desde.
        /// </summary>
        public static string MyCalendarHolidaysPage_FromDate {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_FromDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à días festivos.
        /// </summary>
        public static string MyCalendarHolidaysPage_HolidayDay {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_HolidayDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Días festivos este año.
        /// </summary>
        public static string MyCalendarHolidaysPage_HolidayDaysThisYear {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_HolidayDaysThisYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Días festivos aprobados.
        /// </summary>
        public static string MyCalendarHolidaysPage_HolidaysApproved {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_HolidaysApproved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Días festivos aprobados este año.
        /// </summary>
        public static string MyCalendarHolidaysPage_HolidaysApprovedThisYear {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_HolidaysApprovedThisYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sus días festivos.
        /// </summary>
        public static string MyCalendarHolidaysPage_HolidaysRequested {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_HolidaysRequested", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Coincidencias.
        /// </summary>
        public static string MyCalendarHolidaysPage_Matches {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_Matches", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Días festivos pendientes de aprobación.
        /// </summary>
        public static string MyCalendarHolidaysPage_PendingApproval {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_PendingApproval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Días pendientes de aprobar.
        /// </summary>
        public static string MyCalendarHolidaysPage_PendingApprovalDay {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_PendingApprovalDay", resourceCulture);
            }
        }
    }
}
