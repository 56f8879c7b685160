using RalleLia.Models.Enums;
using System.Collections.Generic;

namespace RalleLia.Models
{
    public class UpdateTimeRecordsWorkdayDTO
    {
        public long RequestedByUserId { get; set; }
        public long WorkdayId { get; set; }
        //Lista de los tiempos que se están editando/creando en el Workday
        public List<InsertUpdateTimeRecordDTO> TimeRecordsList { get; set; }
        public string PendingRequestNote { get; set; }


    }
}
