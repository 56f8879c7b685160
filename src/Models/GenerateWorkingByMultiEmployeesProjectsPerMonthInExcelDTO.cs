/*
 * Selects users by an id list, with the period given as integer Month and Year instead of date
 * strings.
 */
using System.Collections.Generic;

namespace RalleLia.Models
{
    public class GenerateWorkingByMultiEmployeesProjectsPerMonthInExcelDTO
    {
        public List<long> UsersID { get; set; }

        public int Month { get; set; }

        public int Year { get; set; }
    }
}
