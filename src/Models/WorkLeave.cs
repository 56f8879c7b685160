using System;
using System.Collections.Generic;
using RalleLia.Resources;
using Newtonsoft.Json;

namespace RalleLia.Models
{
    public class WorkLeave: SwipeAnimation
    {
        /// <summary>
        /// Work Leave Id
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// CustomerId
        /// </summary>
        public long CustomerId { get; set; }

        /// <summary>
        /// Work Leave Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Work Leave Description
        /// </summary>
        public string Description { get; set; }

         /// <summary>
        /// Work Leave Time in Hours. 
        /// True - Time is Hours
        /// False - Time in days
        /// </summary>
        public bool IsPerHours { get; set; }

         /// <summary>
        /// Employee Edit time. 
        /// True - Employee can edit Time
        /// False - Employee dosen't edit time
        /// </summary>
        public bool EmployeeCanEdit { get; set; }

        /// <summary>
        /// Work Leave Default Time in Seconds
        /// </summary>
        public long DefaultTimeInSeconds { get; set; }

         /// <summary>
        /// Work Leave Type. 
        /// </summary>
        public long Type { get; set; }

        /// <summary>
        /// Work Leave Is Paid. False
        /// </summary>
        public bool IsPaid { get; set; }

         /// <summary>
        /// Work Leave Can Be Approved by One Approver.
        /// False - Needs Transition Approver
        /// True -Can execute operation(Approve or Decline)
        /// </summary>
        public bool CanBeApprovedByOneApprover { get; set; }

         /// <summary>
        /// IsEnabled. 
        /// True - Is Available
        /// False - it isn't available
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Creation Date time
        /// </summary>
        public string Created { get; set; }

        /// <summary>
        /// List of Requester Users Ids(Use on Save&Update)
        /// UsersId are loaded have permession to use this worklaeve
        /// </summary>
        public List<long> RequesterUsersId { get; set; }

        public WorkLeave(){
            RequesterUsersId = new List<long>();
        }

        [JsonIgnore]
        public string DefaultTime { 
            get {
                string defaultTime = "";
                if (IsPerHours) {
                    defaultTime=Convert.ToInt16(DefaultTimeInSeconds / 3600).ToString() + " h  " + Convert.ToInt16((DefaultTimeInSeconds % 3600) / 60) + " m" ;
                }else{
                    defaultTime=Convert.ToInt16(DefaultTimeInSeconds / 86400).ToString() + " d";
                }

                return defaultTime;
            }
        }

         [JsonIgnore]
         public int DefaultTimeInDaysHours { 
            get {
                if(DefaultTimeInSeconds == 0){
                    return 0;
                }

                if (IsPerHours) {
                    return Convert.ToInt16(DefaultTimeInSeconds / 3600);
                }

                return Convert.ToInt16(DefaultTimeInSeconds / 86400);
            }
        }

         [JsonIgnore]
         public int DefaultTimeInMinutes { 
            get {
                if(DefaultTimeInSeconds == 0){
                    return 0;
                }

                if (IsPerHours) {
                    return Convert.ToInt16((DefaultTimeInSeconds % 3600) / 60);
                }
                return 0;
            }
        }

        [JsonIgnore]
        public string TimeUnit { 
            get {
                string typeTime = "";
                if (IsPerHours) {
                    typeTime = AppResources.DateUtils_HoursTitle;
                }else{
                    typeTime = AppResources.DateUtils_DaysTitle;
                }

                return typeTime;
            }
        }

        [JsonIgnore]
        public string CreationDate { 
            get {
                return DateTime.ParseExact(Created, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture).ToString("g");
            }
        }

        [JsonIgnore]
        public string IsPaidTXT { 
            get {
                if (!IsPaid) {
                    return AppResources.No;
                }
                return AppResources.Yes;
            }
        }

        [JsonIgnore]
        public string EmployeeCanEditTXT { 
            get {
                if (!EmployeeCanEdit) {
                    return AppResources.No;
                }
                return AppResources.Yes;
            }
        }

        [JsonIgnore]
        public string IsEnabledTXT { 
            get {
                if (!Enabled) {
                    return AppResources.No;
                }
                return AppResources.Yes;
            }
        }
    }
}
