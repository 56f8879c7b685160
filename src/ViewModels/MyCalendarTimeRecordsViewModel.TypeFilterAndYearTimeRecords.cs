using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Models;
using RalleLia.Models.Enums;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// This class is the ViewModel of MyCalendarTimeRecords page
    /// </summary>
    public partial class MyCalendarTimeRecordsViewModel : BaseViewModel
    {
        public enum TypeFilterEnum
        {
            day,
            week,
            month,
            year,
            custom
        }


        /// <summary>
        /// Get the time registry data list according to date and user
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        public async Task<List<TimeRecordsDTO>> GetMyCalendarTimeRecordsByUserAndDateAsync(long userid, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                // Initialize result variable
                List<TimeRecordsDTO> result;

                // Create arrays with 12 positions for working and pause
                var durationsInSecondsWorkByMonth = new long[12];
                var durationsInSecondsPauseByMonth = new long[12];

                // Initialize return variable
                result = new List<TimeRecordsDTO>();

                // Get data from data base
                List<TimeRecordWorkDay> timeRecordsWorkDay = await timeRecordsBL.GetTimeRecordWorkDayByUserStartDateBetweenAsync(userid, dateStart, dateEnd);

                // Check if database returns results
                if (timeRecordsWorkDay != null && timeRecordsWorkDay.Count > 0)
                {
                    // foreach to sum the duration of each month
                    foreach (TimeRecordWorkDay timeRecordWorkDay in timeRecordsWorkDay)
                    {
                        //Add hours for each month.
                        durationsInSecondsWorkByMonth[timeRecordWorkDay.StartLocalDate.Month - 1] += timeRecordWorkDay.WorkingDurationInSeconds;

                        //Add hours for each month.
                        durationsInSecondsPauseByMonth[timeRecordWorkDay.StartLocalDate.Month - 1] += timeRecordWorkDay.PauseDurationInSeconds;
                    }

                    // Initialize a counter for month
                    var month = 0;

                    // Transform the timeRecordsWorkDay to TimeRecordsDTO for the display
                    foreach (long durationInSeconds in durationsInSecondsWorkByMonth)
                    {
                        result.Add(new TimeRecordsDTO
                        {
                            PreLabel = ((EMonths)(month + 1)).ToFriendlyAbbString(),
                            TimeIcon = null,
                            Type = null,
                            Time = GetDHMS(durationInSeconds),
                            Date = new DateTime(dateStart.Year, month + 1, 1),
                            WorkedInSeconds = durationsInSecondsWorkByMonth[month],
                            PausedInSeconds = durationsInSecondsPauseByMonth[month],
                            TimeColor = (durationInSeconds == 0) ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]
                        });

                        // Update counter
                        ++month;
                    }

                    // Return the list of monthly records
                    return result;
                }
                else
                {
                    // Add an empty record for each month
                    for (var i = 0; i < 12; i++)
                    {
                        result.Add(new TimeRecordsDTO
                        {
                            PreLabel = ((EMonths)(i + 1)).ToFriendlyAbbString(),
                            TimeIcon = null,
                            Type = null,
                            Time = "0h",
                            Date = new DateTime(dateStart.Year, i + 1, 1),
                            WorkedInSeconds = 0,
                            PausedInSeconds = 0,
                            TimeColor = Color.Gray
                        });
                    }

                    // Return the timeRecordsDTO
                    return result;
                }
            }
            catch (RentariaException ex)
            {
                // Just re-throw exception
                throw ex;
            }
            catch (Exception ex)
            {
                // Just re-throw exception
                throw ex;
            }
        }
    }
}
