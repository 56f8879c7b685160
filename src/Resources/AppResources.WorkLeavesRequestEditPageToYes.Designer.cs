namespace RalleLia.Resources {
    public partial class AppResources {
        
        public static string WorkLeavesRequestEditPage_TypeRequired {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_TypeRequired", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestEditPage_WorkLeaveEnd {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_WorkLeaveEnd", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestEditPage_WorkLeaveStart {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_WorkLeaveStart", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestEditPage_WorkLeaveType {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_WorkLeaveType", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestEditPage_WorkLeaveTypeExplanation {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_WorkLeaveTypeExplanation", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestListPage_IsPaid {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_IsPaid", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestListPage_NoHolidaysRequestDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_NoHolidaysRequestDescription", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestListPage_NoHolidaysRequestTitle {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_NoHolidaysRequestTitle", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestListPage_NotIsPaid {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_NotIsPaid", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestListPage_RequestedDateText {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_RequestedDateText", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestListPage_RequestWillBeDeleted {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_RequestWillBeDeleted", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestListPage_Status {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_Status", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestListPage_Title {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_Title", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestListPage_ToDeleteStatusShouldBeDeleted {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_ToDeleteStatusShouldBeDeleted", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestListPage_Year {
            get {
                return ResourceManager.GetString("WorkLeavesRequestListPage_Year", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestManageEditPage_Description {
            get {
                return ResourceManager.GetString("WorkLeavesRequestManageEditPage_Description", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestManageEditPage_Justified {
            get {
                return ResourceManager.GetString("WorkLeavesRequestManageEditPage_Justified", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestManageEditPage_Title {
            get {
                return ResourceManager.GetString("WorkLeavesRequestManageEditPage_Title", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestManageListPage_Justify {
            get {
                return ResourceManager.GetString("WorkLeavesRequestManageListPage_Justify", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestManageListPage_NotJustify {
            get {
                return ResourceManager.GetString("WorkLeavesRequestManageListPage_NotJustify", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestManageListPage_RequestedBy {
            get {
                return ResourceManager.GetString("WorkLeavesRequestManageListPage_RequestedBy", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestManageListPage_Title {
            get {
                return ResourceManager.GetString("WorkLeavesRequestManageListPage_Title", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestPage_EditDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestPage_EditDescription", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestPage_NewDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestPage_NewDescription", resourceCulture);
            }
        }
        
        public static string WorkLeavesRequestPage_Title {
            get {
                return ResourceManager.GetString("WorkLeavesRequestPage_Title", resourceCulture);
            }
        }
        
        public static string WorkSummaryReport_Title {
            get {
                return ResourceManager.GetString("WorkSummaryReport_Title", resourceCulture);
            }
        }
        
        public static string WorkSummaryReport_Title2 {
            get {
                return ResourceManager.GetString("WorkSummaryReport_Title2", resourceCulture);
            }
        }
        
        public static string YearSubscription {
            get {
                return ResourceManager.GetString("YearSubscription", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
