/*
 * Contract for reading the approval route of one document, implemented by ApprovalRouteController.
 */
using RalleLia.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace RalleLia.Controllers.Interfaces
{
	public interface IApprovalRouteController
	{
		Task<ObservableCollection<ApprovalRouteModel>> GetByDocument(long approvalDocumentId);
	}
}
