/*
 * Reads approval documents from the REST API. Each method builds an absolute route from the
 * configured BaseRoute and runs BaseController.GetAndErrorHandlingAsync under the shared retry
 * policy. It then deserializes the JSON text that MyPolicyExtensions.GetResult returns, or
 * GetResult rethrows the captured exception.
 */
using Microsoft.Extensions.Configuration;
using RalleLia.Models;
using System;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using RalleLia.Controllers.Interfaces;
using RalleLia.Exceptions;
using Polly;
using Polly.Retry;
using System.Collections.ObjectModel;

namespace RalleLia.Controllers
{
	public class ApprovalDocumentController : BaseController, IApprovalDocumentController
	{
		public ApprovalDocumentController(IConfiguration config) : base(config)
		{

		}

		/// <summary>
		/// Método encargado de obtener la lista de documentos por aprobar para esta solicitud
		/// </summary>
		/// <param name="approvalRequestId"></param>
		/// <returns></returns>
		public async Task<ObservableCollection<ApprovalDocumentList>> GetByRequest(long? approvalRequestId)
		{
			// A null approvalRequestId interpolates as empty text, so the request goes to
			// .../getbyrequest/ with no id segment.
			var route = $"{this._baseRoute}/approvaldocument/getbyrequest/{approvalRequestId}";
			var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();
			// The policy retries on every exception, including the status exceptions that
			// GenerateApiErrorHandling throws. A 404 is therefore tried six times, with 10-second
			// waits between tries, before GetResult rethrows it.
			var result = await retryPolicy.ExecuteAndCaptureAsync(() => base.GetAndErrorHandlingAsync(route));

			return JsonConvert.DeserializeObject<ObservableCollection<ApprovalDocumentList>>(MyPolicyExtensions.GetResult(result));
		}

		public async Task<ApprovalDocumentModel> GetById(long approvalDocumentId)
		{
			var route = $"{this._baseRoute}/approvaldocument/getbyid/{approvalDocumentId}";
			var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();
			var result = await retryPolicy.ExecuteAndCaptureAsync(() => base.GetAndErrorHandlingAsync(route));

			return JsonConvert.DeserializeObject<ApprovalDocumentModel>(MyPolicyExtensions.GetResult(result));
		}
	}
}
