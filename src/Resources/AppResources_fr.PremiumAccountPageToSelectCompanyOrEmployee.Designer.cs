namespace RalleLia.Resources {
    public partial class AppResources_fr {

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cet utilisateur en cours d&apos;utilisation.
        /// </summary>
        public static string PremiumAccountPage_InUse {
            get {
                return ResourceManager.GetString("PremiumAccountPage_InUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sièges achetés.
        /// </summary>
        public static string PremiumAccountPage_Licences {
            get {
                return ResourceManager.GetString("PremiumAccountPage_Licences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci d&apos;enregistrer vos modifications avant de continuer..
        /// </summary>
        public static string PremiumAccountPage_PendingChangesWarning {
            get {
                return ResourceManager.GetString("PremiumAccountPage_PendingChangesWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chronos Premium.
        /// </summary>
        public static string PremiumAccountPage_PremiumPlan {
            get {
                return ResourceManager.GetString("PremiumAccountPage_PremiumPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Renouvellement automatique.
        /// </summary>
        public static string PremiumAccountPage_RenewDate {
            get {
                return ResourceManager.GetString("PremiumAccountPage_RenewDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chronos Premium.
        /// </summary>
        public static string PremiumAccountPage_Title {
            get {
                return ResourceManager.GetString("PremiumAccountPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Total de la mise à jour.
        /// </summary>
        public static string PremiumAccountPage_Total {
            get {
                return ResourceManager.GetString("PremiumAccountPage_Total", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Programmé le.
        /// </summary>
        public static string PremiumAccountPage_When {
            get {
                return ResourceManager.GetString("PremiumAccountPage_When", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre forfait.
        /// </summary>
        public static string PremiumAccountPage_YourPlan {
            get {
                return ResourceManager.GetString("PremiumAccountPage_YourPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vos utilisateurs.
        /// </summary>
        public static string PremiumAccountPage_YourUsers {
            get {
                return ResourceManager.GetString("PremiumAccountPage_YourUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Avec Premium vous avez accès à des rapports avancés pour prendre des décisions plus efficaces.
        /// </summary>
        public static string PremiumInfoPage_AdvancedReports {
            get {
                return ResourceManager.GetString("PremiumInfoPage_AdvancedReports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gestion Assistée.
        /// </summary>
        public static string PremiumInfoPage_AssistedTimeRecords {
            get {
                return ResourceManager.GetString("PremiumInfoPage_AssistedTimeRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à continuer à la gestion d&apos;achat.
        /// </summary>
        public static string PremiumInfoPage_Continue {
            get {
                return ResourceManager.GetString("PremiumInfoPage_Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Par E-mail.
        /// </summary>
        public static string PremiumInfoPage_Email {
            get {
                return ResourceManager.GetString("PremiumInfoPage_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Congés.
        /// </summary>
        public static string PremiumInfoPage_Holidays {
            get {
                return ResourceManager.GetString("PremiumInfoPage_Holidays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Plus D&apos;Avantages.
        /// </summary>
        public static string PremiumInfoPage_MoreAdvantages {
            get {
                return ResourceManager.GetString("PremiumInfoPage_MoreAdvantages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas maintenant.
        /// </summary>
        public static string PremiumInfoPage_NotNow {
            get {
                return ResourceManager.GetString("PremiumInfoPage_NotNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à payer par an.
        /// </summary>
        public static string PremiumInfoPage_OneYear {
            get {
                return ResourceManager.GetString("PremiumInfoPage_OneYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Photo de Prise de Données.
        /// </summary>
        public static string PremiumInfoPage_PhotoOnTimeRecord {
            get {
                return ResourceManager.GetString("PremiumInfoPage_PhotoOnTimeRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gerez les demandes de vos utilisateurs automatiquement.
        /// </summary>
        public static string PremiumInfoPage_PremiumSubtitle {
            get {
                return ResourceManager.GetString("PremiumInfoPage_PremiumSubtitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Améliorez la Gestion, Bénéficiez de nos Avantages.
        /// </summary>
        public static string PremiumInfoPage_PremiumTitle {
            get {
                return ResourceManager.GetString("PremiumInfoPage_PremiumTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Projets.
        /// </summary>
        public static string PremiumInfoPage_Projects {
            get {
                return ResourceManager.GetString("PremiumInfoPage_Projects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Planning.
        /// </summary>
        public static string PremiumInfoPage_Schedules {
            get {
                return ResourceManager.GetString("PremiumInfoPage_Schedules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Essayez Premium 30 Jours Gratuit !.
        /// </summary>
        public static string PremiumInfoPage_TestPremium {
            get {
                return ResourceManager.GetString("PremiumInfoPage_TestPremium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Localisations.
        /// </summary>
        public static string PremiumInfoPage_WorkCenters {
            get {
                return ResourceManager.GetString("PremiumInfoPage_WorkCenters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Jours ouvrés distincts .
        /// </summary>
        public static string PremiumInfoPage_Workdays {
            get {
                return ResourceManager.GetString("PremiumInfoPage_Workdays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous êtes déjà Premium.
        /// </summary>
        public static string PremiumInfoPage_YouAreAlreadyPremium {
            get {
                return ResourceManager.GetString("PremiumInfoPage_YouAreAlreadyPremium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La connexion au service Google Play ne peut pas être effectuée. Vérifiez que vous disposez d&apos;une connexion internet e que Google Play n&apos;est pas saturé.
        /// </summary>
        public static string PremiumInfoView_TheConnectionToTheStoreCouldNotBeMade {
            get {
                return ResourceManager.GetString("PremiumInfoView_TheConnectionToTheStoreCouldNotBeMade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à C&apos;est une meilleur Application.
        /// </summary>
        public static string PremiumReturnToFreeReasonPage_BetterApp {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_BetterApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fermer.
        /// </summary>
        public static string PremiumReturnToFreeReasonPage_Cancel {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parce que j&apos;ai choisi une autre licence.
        /// </summary>
        public static string PremiumReturnToFreeReasonPage_ChangingLicence {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_ChangingLicence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Continuer.
        /// </summary>
        public static string PremiumReturnToFreeReasonPage_Continue {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous êtes sur le point de revenir à Chronos Free. Certaines fonctionnalités ne continuerons plus disponibles.
        ///
        ///Merci d&apos;avoir utilisé Chronos Premium. De quelle manière Chronos pourrait-il améliorer ?
        ///Quelle est la principale raison pour laquelle vous souhaitez revenir au plan Free?
        ///.
        /// </summary>
        public static string PremiumReturnToFreeReasonPage_Description {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de choisir une option.
        /// </summary>
        public static string PremiumReturnToFreeReasonPage_ErrorSelectOneOption {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_ErrorSelectOneOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parce que je n&apos;utilise pas la version payante.
        /// </summary>
        public static string PremiumReturnToFreeReasonPage_IDontUse {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_IDontUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parce que c&apos;est trop cher.
        /// </summary>
        public static string PremiumReturnToFreeReasonPage_ItIsExpensive {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_ItIsExpensive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Autre raison.
        /// </summary>
        public static string PremiumReturnToFreeReasonPage_OtherReason {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_OtherReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retour à version gratuite.
        /// </summary>
        public static string PremiumReturnToFreeReasonPage_ReturnToFreePlan {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_ReturnToFreePlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélectionnez la raison principale pour laquelle vous souhaitez retourner au plan Free.
        /// </summary>
        public static string PremiumReturnToFreeReasonPage_SelectReason {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_SelectReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour ajouter des Sphères, des Groupes de tâches, Des Tâches, Des Catégories d&apos;Anomalie, Des Types d&apos;Anomalie, Des Anomalies, Des Remarques ou des factures vous devez sélectionner une autre licence..
        /// </summary>
        public static string PremiumWarningDialogPage_Description1 {
            get {
                return ResourceManager.GetString("PremiumWarningDialogPage_Description1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Appuyez sur En savoir plus sur Premium pour connaître le prix ou passer en mode Premium et faire un test gratuit de 30 jours avec toutes les fonctions..
        /// </summary>
        public static string PremiumWarningDialogPage_Description2 {
            get {
                return ResourceManager.GetString("PremiumWarningDialogPage_Description2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Appuyez sur En savoir plus sur Premium pour passer à la licence et ajouter des heures supplémentaires, des suppléments, la gestion des sphères ou de consulter la valeur des différentes licences.
        ///
        ///Pour profiter de Premium votre entreprise doit avoir le plan Chronos Premium. Contactez avec le gérant ou l&apos;administrateur du compte pour en savoir plus..
        /// </summary>
        public static string PremiumWarningDialogPage_Description2_Employee {
            get {
                return ResourceManager.GetString("PremiumWarningDialogPage_Description2_Employee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à En savoir plus sur Premium.
        /// </summary>
        public static string PremiumWarningDialogPage_LearnAboutPremium {
            get {
                return ResourceManager.GetString("PremiumWarningDialogPage_LearnAboutPremium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas maintenant.
        /// </summary>
        public static string PremiumWarningDialogPage_NotNow {
            get {
                return ResourceManager.GetString("PremiumWarningDialogPage_NotNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Continuer avec la version gratuite.
        /// </summary>
        public static string PremiumWarningDialogPage_NotNow_Employee {
            get {
                return ResourceManager.GetString("PremiumWarningDialogPage_NotNow_Employee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonction Premium.
        /// </summary>
        public static string PremiumWarningDialogPage_PremiumFunction {
            get {
                return ResourceManager.GetString("PremiumWarningDialogPage_PremiumFunction", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Validation ou rejet des demandes de congé.
        /// </summary>
        public static string ProceduresPage_MenuApproveDenyHolidaysDescription {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuApproveDenyHolidaysDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Congés des employés .
        /// </summary>
        public static string ProceduresPage_MenuApproveDenyHolidaysTitle {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuApproveDenyHolidaysTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modifier ou supprimer des jours ouvrés déjà validés.
        /// </summary>
        public static string ProceduresPage_MenuApprovedWorkdaysDescription {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuApprovedWorkdaysDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modifier jours approuvés.
        /// </summary>
        public static string ProceduresPage_MenuApprovedWorkdaysTitle {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuApprovedWorkdaysTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Confirmer.
        /// </summary>
        public static string ProceduresPage_MenuMyHolidaysDescription {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuMyHolidaysDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes Congés.
        /// </summary>
        public static string ProceduresPage_MenuMyHolidaysTitle {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuMyHolidaysTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Procedures.
        /// </summary>
        public static string ProceduresPage_Title {
            get {
                return ResourceManager.GetString("ProceduresPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Up.
        /// </summary>
        public static string Proceed {
            get {
                return ResourceManager.GetString("Proceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le password ne peut pas être envoyé car il n&apos;y a pas d&apos;adresse email enregistrée..
        /// </summary>
        public static string Profile_CannotSendEmail {
            get {
                return ResourceManager.GetString("Profile_CannotSendEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un e-mail avec les instructions pour changer le password a était envoyé à votre adresse mail..
        /// </summary>
        public static string Profile_EmailSent {
            get {
                return ResourceManager.GetString("Profile_EmailSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci d&apos;entrer un minimum de 6 chiffres.
        /// </summary>
        public static string Profile_EnterA6DigitPin {
            get {
                return ResourceManager.GetString("Profile_EnterA6DigitPin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mon Email.
        /// </summary>
        public static string Profile_MyEmail {
            get {
                return ResourceManager.GetString("Profile_MyEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom.
        /// </summary>
        public static string Profile_Name {
            get {
                return ResourceManager.GetString("Profile_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il faut renseigner une valeur.
        /// </summary>
        public static string Profile_NameError {
            get {
                return ResourceManager.GetString("Profile_NameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre numéro PIN est destiné à enregistrer votre temps depuis l&apos;écran principal sans passer par l&apos;authentification.
        /// </summary>
        public static string Profile_PinDescription {
            get {
                return ResourceManager.GetString("Profile_PinDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nouveau Numéro PIN (6 chiffres).
        /// </summary>
        public static string Profile_PinPlaceholder {
            get {
                return ResourceManager.GetString("Profile_PinPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les modifications ont été enregistrées avec succès..
        /// </summary>
        public static string Profile_Saved {
            get {
                return ResourceManager.GetString("Profile_Saved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Changer de mot clé.
        /// </summary>
        public static string Profile_SetNewPassword {
            get {
                return ResourceManager.GetString("Profile_SetNewPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour changer votre mot de passe appuyez sur le bouton. un e-mail sera envoyé a votre compte avec les instructions..
        /// </summary>
        public static string Profile_SetNewPasswordDescription {
            get {
                return ResourceManager.GetString("Profile_SetNewPasswordDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Authentification.
        /// </summary>
        public static string Profile_TitleAuthentication {
            get {
                return ResourceManager.GetString("Profile_TitleAuthentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Profile.
        /// </summary>
        public static string Profile_TitleProfile {
            get {
                return ResourceManager.GetString("Profile_TitleProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mise à Jour de la Photo....
        /// </summary>
        public static string Profile_UploadingPhoto {
            get {
                return ResourceManager.GetString("Profile_UploadingPhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Projet.
        /// </summary>
        public static string Project {
            get {
                return ResourceManager.GetString("Project", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Consultere la liste des client actifs et officieuses afin de sélectionner le client désiré..
        /// </summary>
        public static string ProjectInitialOptionsPage_ChangeCustomerDescription {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_ChangeCustomerDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Changement de client.
        /// </summary>
        public static string ProjectInitialOptionsPage_ChangeCustomerTitle {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_ChangeCustomerTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Consulter la liste des projets assignés.
        /// </summary>
        public static string ProjectInitialOptionsPage_ChangeProjectDescription {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_ChangeProjectDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modification du projet.
        /// </summary>
        public static string ProjectInitialOptionsPage_ChangeProjectTitle {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_ChangeProjectTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choisir le groupe de tâche correspondant au travail qui va être effectué sur le projet sélectionné..
        /// </summary>
        public static string ProjectInitialOptionsPage_ChangeTaskDescription {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_ChangeTaskDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Changement de Groupe de Tâche.
        /// </summary>
        public static string ProjectInitialOptionsPage_ChangeTaskTitle {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_ChangeTaskTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucun projet ne vous a pas encore assigné, nous vous prions de bien vouloir en consulter un.
        /// </summary>
        public static string ProjectInitialOptionsPage_NoProjectAssignedDescription {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_NoProjectAssignedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucun projet ne vous a pas encore assigné.
        /// </summary>
        public static string ProjectInitialOptionsPage_NoProjectAssignedTitle {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_NoProjectAssignedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enregistrement de Temps.
        /// </summary>
        public static string ProjectInitialOptionsPage_Title {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous ndavez aucun projet disponible. Merci de les assigner par la version web dans le menu des projetss.
        /// </summary>
        public static string ProjectsPage_NoProjectsAvailableDescription {
            get {
                return ResourceManager.GetString("ProjectsPage_NoProjectsAvailableDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucun projet disponible.
        /// </summary>
        public static string ProjectsPage_NoProjectsAvailableTitle {
            get {
                return ResourceManager.GetString("ProjectsPage_NoProjectsAvailableTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Projets Disponibles.
        /// </summary>
        public static string ProjectsPage_ProjectsAvailable {
            get {
                return ResourceManager.GetString("ProjectsPage_ProjectsAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélectionnez un client.
        /// </summary>
        public static string ProjectsPage_SelectCustomer {
            get {
                return ResourceManager.GetString("ProjectsPage_SelectCustomer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Projets Disponibles.
        /// </summary>
        public static string ProjectsPage_Title {
            get {
                return ResourceManager.GetString("ProjectsPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il faut que l&apos;identifiant de l&apos;enterprise soit défini..
        /// </summary>
        public static string ProvisioningBL_CustomerNameNotNull {
            get {
                return ResourceManager.GetString("ProvisioningBL_CustomerNameNotNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il est obligatoire d&apos;écrire un e-mail..
        /// </summary>
        public static string ProvisioningBL_EmailEmpty {
            get {
                return ResourceManager.GetString("ProvisioningBL_EmailEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Format e-mail erroné..
        /// </summary>
        public static string ProvisioningBL_EmailIncorrect {
            get {
                return ResourceManager.GetString("ProvisioningBL_EmailIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;identifiant de l&apos;usuario n&apos;est pas valable..
        /// </summary>
        public static string ProvisioningBL_UserIdNotValid {
            get {
                return ResourceManager.GetString("ProvisioningBL_UserIdNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Par l&apos;email ou le téléphone mobile..
        /// </summary>
        public static string ProvisioningBL_UsernameEmpty {
            get {
                return ResourceManager.GetString("ProvisioningBL_UsernameEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aidez-nous à évaluer notre application en la gravant sur PlayStore.
        /// </summary>
        public static string Rate_Description {
            get {
                return ResourceManager.GetString("Rate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas Maintenant.
        /// </summary>
        public static string Rate_NotNow {
            get {
                return ResourceManager.GetString("Rate_NotNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Oui Bien Sûr !.
        /// </summary>
        public static string Rate_OfCourse {
            get {
                return ResourceManager.GetString("Rate_OfCourse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci d&apos;avoir lu.
        /// </summary>
        public static string Read {
            get {
                return ResourceManager.GetString("Read", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retour à la page de Connexion.
        /// </summary>
        public static string RecoverPassword_BackToLogin {
            get {
                return ResourceManager.GetString("RecoverPassword_BackToLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour récupérer le mot de passe à votre compte rentrez votre adresse e-mail..
        /// </summary>
        public static string RecoverPassword_Description {
            get {
                return ResourceManager.GetString("RecoverPassword_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email.
        /// </summary>
        public static string RecoverPassword_Email {
            get {
                return ResourceManager.GetString("RecoverPassword_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrez votre email.
        /// </summary>
        public static string RecoverPassword_EmailExample {
            get {
                return ResourceManager.GetString("RecoverPassword_EmailExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le format de l&apos;e-mail n&apos;est pas valide.
        /// </summary>
        public static string RecoverPassword_EmailIncorrect {
            get {
                return ResourceManager.GetString("RecoverPassword_EmailIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il faut saisir un e-mail.
        /// </summary>
        public static string RecoverPassword_EmailRequired {
            get {
                return ResourceManager.GetString("RecoverPassword_EmailRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un email vous sera envoyé avec les instructions pour modifier votre mot de passe..
        /// </summary>
        public static string RecoverPassword_Instructions {
            get {
                return ResourceManager.GetString("RecoverPassword_Instructions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Envoyer le mot de passe.
        /// </summary>
        public static string RecoverPassword_ResetPassword {
            get {
                return ResourceManager.GetString("RecoverPassword_ResetPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Récupérer le mot de passe.
        /// </summary>
        public static string RecoverPassword_Title {
            get {
                return ResourceManager.GetString("RecoverPassword_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous devez accepter les termes pour l&apos;informations des données personnelles automatique..
        /// </summary>
        public static string Register_AcceptConditions {
            get {
                return ResourceManager.GetString("Register_AcceptConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous devez accepter les conditions de t&apos;informations sur les données personnelles automatique..
        /// </summary>
        public static string Register_AcceptConditionsError {
            get {
                return ResourceManager.GetString("Register_AcceptConditionsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom Société.
        /// </summary>
        public static string Register_CompanyName {
            get {
                return ResourceManager.GetString("Register_CompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il faut renseigner le nom de la société.
        /// </summary>
        public static string Register_CompanyNameError {
            get {
                return ResourceManager.GetString("Register_CompanyNameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrez le nom de votre société.
        /// </summary>
        public static string Register_CompanyNamePlaceholder {
            get {
                return ResourceManager.GetString("Register_CompanyNamePlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Confirmer le Mot de Passe.
        /// </summary>
        public static string Register_ConfirmPassword {
            get {
                return ResourceManager.GetString("Register_ConfirmPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez saisir vos informations..
        /// </summary>
        public static string Register_Description {
            get {
                return ResourceManager.GetString("Register_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Adresse Email.
        /// </summary>
        public static string Register_Email {
            get {
                return ResourceManager.GetString("Register_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cette adresse email est déjà utilisée.
        /// </summary>
        public static string Register_EmailAlreadyRegistered {
            get {
                return ResourceManager.GetString("Register_EmailAlreadyRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il faut saisir un e-mail.
        /// </summary>
        public static string Register_EmailError {
            get {
                return ResourceManager.GetString("Register_EmailError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exemple@mail.com.
        /// </summary>
        public static string Register_EmailExample {
            get {
                return ResourceManager.GetString("Register_EmailExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur.
        /// </summary>
        public static string Register_Error {
            get {
                return ResourceManager.GetString("Register_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il faut renseigner nom et prénom.
        /// </summary>
        public static string Register_NameError {
            get {
                return ResourceManager.GetString("Register_NameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mot de Passe.
        /// </summary>
        public static string Register_Password {
            get {
                return ResourceManager.GetString("Register_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Créer votre compte.
        /// </summary>
        public static string Register_Register {
            get {
                return ResourceManager.GetString("Register_Register", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Avec la version Free.
        /// </summary>
        public static string Register_Register_Free {
            get {
                return ResourceManager.GetString("Register_Register_Free", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enregistrement.
        /// </summary>
        public static string Register_Title {
            get {
                return ResourceManager.GetString("Register_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il est obligatoire d&apos;écrire Habil login.
        /// </summary>
        public static string Register_UsernameError {
            get {
                return ResourceManager.GetString("Register_UsernameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voir l&apos;information sur les données personnelles automatiques..
        /// </summary>
        public static string Register_ViewConditions {
            get {
                return ResourceManager.GetString("Register_ViewConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom &amp; Prénom.
        /// </summary>
        public static string Register_YourName {
            get {
                return ResourceManager.GetString("Register_YourName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exemple: Jean Robert.
        /// </summary>
        public static string Register_YourNamePlaceHolder {
            get {
                return ResourceManager.GetString("Register_YourNamePlaceHolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rapport Créé.
        /// </summary>
        public static string ReportGenerated_NewOne {
            get {
                return ResourceManager.GetString("ReportGenerated_NewOne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le rapport a été envoyé à l&apos;adresse e-mail que vous avez enregistré sur votre compte.
        ///
        ///Nous recommandons d&apos;écouter la version web, car le rapport ne peut pas être visionné depuis le mobile..
        /// </summary>
        public static string ReportGenerated_SentByEmail {
            get {
                return ResourceManager.GetString("ReportGenerated_SentByEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les rapports ont été créés et envoyés par e-mail.
        ///
        ///Merci de regarder dans votre boîte de réception pour télécharger le document..
        /// </summary>
        public static string ReportGenerated_Subtitle {
            get {
                return ResourceManager.GetString("ReportGenerated_Subtitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à De futurs rapports sont déjà en cours d&apos;élaboration, attendez les prochaines mises à jour.
        /// </summary>
        public static string Reports_MoreSoonDescription {
            get {
                return ResourceManager.GetString("Reports_MoreSoonDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bientôt plus de rapports.
        /// </summary>
        public static string Reports_MoreSoonTitle {
            get {
                return ResourceManager.GetString("Reports_MoreSoonTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rapports de journée de travail.
        /// </summary>
        public static string Reports_Title {
            get {
                return ResourceManager.GetString("Reports_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Génère un rapport PDF exportable de temps travaillé par un utilisateur dans plusieurs projets pendant la durée indiquée..
        /// </summary>
        public static string Reports_WorkDayByEmployeeDescription {
            get {
                return ResourceManager.GetString("Reports_WorkDayByEmployeeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rapport de temps travaillé par un seul utilisateur dans plusieurs projets pendant la durée indiquée.
        /// </summary>
        public static string Reports_WorkDayByEmployeeTitle {
            get {
                return ResourceManager.GetString("Reports_WorkDayByEmployeeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Génère un rapport PDF des employés sélectionnés avec le temps travaillé, les heures extraordinaires et les jours de congé de chaque jour choisi. Prend en compte les heures à faire et congés approuvés..
        /// </summary>
        public static string Reports_WorkDayMultipleEmployeesDescription {
            get {
                return ResourceManager.GetString("Reports_WorkDayMultipleEmployeesDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Jours de travail des employés sélectionnés.
        /// </summary>
        public static string Reports_WorkDayMultipleEmployeesTitle {
            get {
                return ResourceManager.GetString("Reports_WorkDayMultipleEmployeesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Génère un rapport sur les heures travaillées, supplémentaires et les absences (congés, jours de maladie, jours libres, accidents ou licences personnelles), des employés sélectionnés.
        ///.
        /// </summary>
        public static string Reports_WorkDoneInAnyProjectByUserDescription {
            get {
                return ResourceManager.GetString("Reports_WorkDoneInAnyProjectByUserDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Travail effectué par les employés sélectionnés.
        /// </summary>
        public static string Reports_WorkDoneInAnyProjectByUserTitle {
            get {
                return ResourceManager.GetString("Reports_WorkDoneInAnyProjectByUserTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Génère un rapport PDF de temps distribués dans un projet spécifique. Il affiche la tâche pour laquelle le temps a été atteint pour chaque utilisateur..
        /// </summary>
        public static string Reports_WorkDoneInProjectDescription {
            get {
                return ResourceManager.GetString("Reports_WorkDoneInProjectDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temps pendant un projet donné.
        /// </summary>
        public static string Reports_WorkDoneInProjectTitle {
            get {
                return ResourceManager.GetString("Reports_WorkDoneInProjectTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Génère un rapport PDF des heures normales et des heures supplémentaires pendant la période sélectionnée..
        /// </summary>
        public static string Reports_WorkingAndExtraHoursDescription {
            get {
                return ResourceManager.GetString("Reports_WorkingAndExtraHoursDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Génère un rapport PDF des heures normales et extraordinaires de la période sélectionnée, par personne.
        /// </summary>
        public static string Reports_WorkingAndExtraHoursPerUserDescription {
            get {
                return ResourceManager.GetString("Reports_WorkingAndExtraHoursPerUserDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Heures normales et extraordinaires, par personne.
        /// </summary>
        public static string Reports_WorkingAndExtraHoursPerUserTitle {
            get {
                return ResourceManager.GetString("Reports_WorkingAndExtraHoursPerUserTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Heures normales et extraordinaires.
        /// </summary>
        public static string Reports_WorkingAndExtraHoursTitle {
            get {
                return ResourceManager.GetString("Reports_WorkingAndExtraHoursTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Génère un rapport PDF avec le temps de travail consacré à un ou plusieurs projets au cours du mois souhaité par les employés souhaités..
        /// </summary>
        public static string Reports_WorkingMonthAndEmployeeByProjectDescription {
            get {
                return ResourceManager.GetString("Reports_WorkingMonthAndEmployeeByProjectDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temps d&apos;employé et de projet par Mois.
        /// </summary>
        public static string Reports_WorkingMonthAndEmployeeByProjectTitle {
            get {
                return ResourceManager.GetString("Reports_WorkingMonthAndEmployeeByProjectTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Génère un rapport PDF de temps travaillé, temps passé selon la priorité des projets, tâches, sphères, temps extraordinaires et anomalies..
        /// </summary>
        public static string Reports_WorkSummaryDescription {
            get {
                return ResourceManager.GetString("Reports_WorkSummaryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Résumé de travail.
        /// </summary>
        public static string Reports_WorkSummaryTitle {
            get {
                return ResourceManager.GetString("Reports_WorkSummaryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucun employé n&apos;est disponible pour sélectionner le rapport.
        /// </summary>
        public static string ReportsSelectUsersPage_NoUsersTitle {
            get {
                return ResourceManager.GetString("ReportsSelectUsersPage_NoUsersTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélectionnez l&apos;utilisateur.
        /// </summary>
        public static string ReportsSelectUsersPage_Title {
            get {
                return ResourceManager.GetString("ReportsSelectUsersPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à J&apos;ai lu et j&apos;accepte la politique de confidentialité et la politique de remboursement..
        /// </summary>
        public static string RequestBillingInformation_AcceptLegalConditions {
            get {
                return ResourceManager.GetString("RequestBillingInformation_AcceptLegalConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Adresse.
        /// </summary>
        public static string RequestBillingInformation_Address {
            get {
                return ResourceManager.GetString("RequestBillingInformation_Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Adresse pour la facturation.
        /// </summary>
        public static string RequestBillingInformation_AddressInfo {
            get {
                return ResourceManager.GetString("RequestBillingInformation_AddressInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez vérifier les erreurs..
        /// </summary>
        public static string RequestBillingInformation_CheckErrors {
            get {
                return ResourceManager.GetString("RequestBillingInformation_CheckErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ville.
        /// </summary>
        public static string RequestBillingInformation_City {
            get {
                return ResourceManager.GetString("RequestBillingInformation_City", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;entreprise.
        /// </summary>
        public static string RequestBillingInformation_CompanyInfo {
            get {
                return ResourceManager.GetString("RequestBillingInformation_CompanyInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom de l&apos;entreprise.
        /// </summary>
        public static string RequestBillingInformation_CompanyName {
            get {
                return ResourceManager.GetString("RequestBillingInformation_CompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Continuer.
        /// </summary>
        public static string RequestBillingInformation_Continue {
            get {
                return ResourceManager.GetString("RequestBillingInformation_Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pays.
        /// </summary>
        public static string RequestBillingInformation_Country {
            get {
                return ResourceManager.GetString("RequestBillingInformation_Country", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il faut accepter les termes du contrat..
        /// </summary>
        public static string RequestBillingInformation_MustAcceptLegalConditions {
            get {
                return ResourceManager.GetString("RequestBillingInformation_MustAcceptLegalConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Province.
        /// </summary>
        public static string RequestBillingInformation_State {
            get {
                return ResourceManager.GetString("RequestBillingInformation_State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrez les données pour la facturation.
        /// </summary>
        public static string RequestBillingInformation_Title {
            get {
                return ResourceManager.GetString("RequestBillingInformation_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à VAT ID/SIREN/CIF.
        /// </summary>
        public static string RequestBillingInformation_VatId {
            get {
                return ResourceManager.GetString("RequestBillingInformation_VatId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Code Postal.
        /// </summary>
        public static string RequestBillingInformation_ZipCode {
            get {
                return ResourceManager.GetString("RequestBillingInformation_ZipCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous devez accepter les termes du contrat..
        /// </summary>
        public static string ResumePage_AcceptLegalConditions {
            get {
                return ResourceManager.GetString("ResumePage_AcceptLegalConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Annulation.
        /// </summary>
        public static string ResumePage_Cancelation {
            get {
                return ResourceManager.GetString("ResumePage_Cancelation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous pouvez annuler l&apos;abonnement à tout moment depuis la page des paramètres de compte du site web..
        /// </summary>
        public static string ResumePage_CancelationAnyTime {
            get {
                return ResourceManager.GetString("ResumePage_CancelationAnyTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Prière d&apos;accepter les conditions générales de vente.
        /// </summary>
        public static string ResumePage_ErrorAcceptLegalConditions {
            get {
                return ResourceManager.GetString("ResumePage_ErrorAcceptLegalConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Google Play Store n&apos;est pas disponible depuis cet appareil..
        /// </summary>
        public static string ResumePage_ErrorAppStoreNotAvailable {
            get {
                return ResourceManager.GetString("ResumePage_ErrorAppStoreNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Google Play Store n&apos;accomplit pas les options requises..
        /// </summary>
        public static string ResumePage_ErrorBillingNotAvailable {
            get {
                return ResourceManager.GetString("ResumePage_ErrorBillingNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La connexion au service Google Play ne peut pas être effectuée. Vérifiez que vous disposez d&apos;une connexion internet e que Google Play n&apos;est pas saturé..
        /// </summary>
        public static string ResumePage_ErrorCannotConnect {
            get {
                return ResourceManager.GetString("ResumePage_ErrorCannotConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La méthode de paiement n&apos;a pas pu passer..
        /// </summary>
        public static string ResumePage_ErrorGeneral {
            get {
                return ResourceManager.GetString("ResumePage_ErrorGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Forme de paiement invalide. Veuillez réessayer..
        /// </summary>
        public static string ResumePage_ErrorPaymentInvalid {
            get {
                return ResourceManager.GetString("ResumePage_ErrorPaymentInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La méthode de paiement n&apos;est pas autorisée. Veuillez réessayer..
        /// </summary>
        public static string ResumePage_ErrorPaymentNotAllowed {
            get {
                return ResourceManager.GetString("ResumePage_ErrorPaymentNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chronos Premium Est un plan de facturation à un niveau. Ce qui signifie que vos employés n&apos;ont pas étés rémunérés. Vous payez une fois, soit par mois soit par an et cela vous donne l&apos;accès à des fonctionnalités avancées que vous pouvez utiliser avec n&apos;importe quel nombre d&apos;utilisateurs..
        /// </summary>
        public static string ResumePage_Explanation {
            get {
                return ResourceManager.GetString("ResumePage_Explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce plan vous donne un accès illimité à Projets, tâches, sphères, groupe de tâches, localisations, plannings, types de temps supplémentaires, suppléments, types de congés et gère les rapports des temps travaillés..
        /// </summary>
        public static string ResumePage_Explanation2 {
            get {
                return ResourceManager.GetString("ResumePage_Explanation2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chronos Plus ou Enterprise sont des plans de facturation à deux niveaux, cela signifie que vous payez au nombre d&apos;utilisateurs. En outre, il existe un quota disponible d&apos;utilisateurs. Si vous souhaitez en ajouter plus, payez le prix spécifié plus..
        /// </summary>
        public static string ResumePage_Explanation3 {
            get {
                return ResourceManager.GetString("ResumePage_Explanation3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date de la première facture.
        /// </summary>
        public static string ResumePage_FirstChargeDate {
            get {
                return ResourceManager.GetString("ResumePage_FirstChargeDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date d&apos;embauche.
        /// </summary>
        public static string ResumePage_HiringDate {
            get {
                return ResourceManager.GetString("ResumePage_HiringDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;a href=&apos;url&apos;&gt;En poursuivant je comprends et accepte les termes et conditions générales d&apos;abonnement&lt;/a&gt;.
        /// </summary>
        public static string ResumePage_LegalConditionsText {
            get {
                return ResourceManager.GetString("ResumePage_LegalConditionsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Offre Accordée.
        /// </summary>
        public static string ResumePage_OfferApplied {
            get {
                return ResourceManager.GetString("ResumePage_OfferApplied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sur cette offre vous n&apos;êtes pas censés payer les mois restants si vous avez payé par avance. Si vous avez déjà un paiement pour prendre en compte, ceci est sera ajouté au site du paiement suivant..
        /// </summary>
        public static string ResumePage_OfferAppliedDescription {
            get {
                return ResourceManager.GetString("ResumePage_OfferAppliedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Code Promotionnel.
        /// </summary>
        public static string ResumePage_PromotionalCode {
            get {
                return ResourceManager.GetString("ResumePage_PromotionalCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Payez Maintenant.
        /// </summary>
        public static string ResumePage_PurchaseNow {
            get {
                return ResourceManager.GetString("ResumePage_PurchaseNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Renouvellement.
        /// </summary>
        public static string ResumePage_Renewal {
            get {
                return ResourceManager.GetString("ResumePage_Renewal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Abonnement.
        /// </summary>
        public static string ResumePage_Subscription {
            get {
                return ResourceManager.GetString("ResumePage_Subscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Résumé.
        /// </summary>
        public static string ResumePage_Summary {
            get {
                return ResourceManager.GetString("ResumePage_Summary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mettre à jour votre abonnement.
        /// </summary>
        public static string ResumePage_Title {
            get {
                return ResourceManager.GetString("ResumePage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Total.
        /// </summary>
        public static string ResumePage_Total {
            get {
                return ResourceManager.GetString("ResumePage_Total", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Plan mis-à-jour.
        /// </summary>
        public static string ResumePage_UpdatedPlan {
            get {
                return ResourceManager.GetString("ResumePage_UpdatedPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Utilisateurs.
        /// </summary>
        public static string ResumePage_Users {
            get {
                return ResourceManager.GetString("ResumePage_Users", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La connexion au service Google Play ne peut pas être effectuée. Vérifiez que vous disposez d&apos;une connexion internet e que Google Play n&apos;est pas saturé.
        /// </summary>
        public static string ResumeView_ThePurchaseCouldNotBeMade {
            get {
                return ResourceManager.GetString("ResumeView_ThePurchaseCouldNotBeMade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réessayez.
        /// </summary>
        public static string Retry {
            get {
                return ResourceManager.GetString("Retry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rôle.
        /// </summary>
        public static string Role {
            get {
                return ResourceManager.GetString("Role", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retour à la page de login.
        /// </summary>
        public static string SelectCompanyOrEmployee_BackToLogin {
            get {
                return ResourceManager.GetString("SelectCompanyOrEmployee_BackToLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Utiliser l&apos;adresse et le pass de votre compte sur Chronos Premium..
        /// </summary>
        public static string SelectCompanyOrEmployee_EmployeeDescription {
            get {
                return ResourceManager.GetString("SelectCompanyOrEmployee_EmployeeDescription", resourceCulture);
            }
        }
    }
}
