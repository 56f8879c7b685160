using RalleLia.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.Controllers.Interfaces
{
	/// <summary>
	/// Interfaz de los aprobadores por documento/solicitud a aprobar
	/// </summary>
	public interface IApproverUsersController
	{
		Task<List<ApprovalRouteModel>> GetApproverUsersList(int approvalDocumentId);
	}
}
