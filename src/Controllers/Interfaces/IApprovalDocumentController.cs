/*
 * Contract that ApprovalDocumentController fulfils for reading approval documents by request or by
 * id.
 */
using RalleLia.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace RalleLia.Controllers.Interfaces
{
	/// <summary>
	/// Interfaz de documentos por aprobar
	/// </summary>
	public interface IApprovalDocumentController
	{
		/// <summary>
		/// The id is nullable and is passed through as is.
		/// </summary>
		Task<ObservableCollection<ApprovalDocumentList>> GetByRequest(long? approvalRequestId);
		Task<ApprovalDocumentModel> GetById(long approvalDocumentId);
	}
}
