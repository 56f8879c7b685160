/*
 * Lists, fetches and approves or rejects approval requests over the REST API. Reads go through
 * GetAndErrorHandlingAsync and return deserialized JSON. ApproveOrReject posts the model through
 * PostAndHandleErrorAsync and returns nothing. All three wrap the call in a fresh retry policy
 * from RetryPolicies, so a failure surfaces only after the last attempt.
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
	public class ApprovalRequestController : BaseController, IApprovalRequestController
	{
		public ApprovalRequestController(IConfiguration config) : base(config)
		{
		}

		/// <summary>
		/// Método encargado de obtener la lista de solicitudes por aprobar para un usuario en específico
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		public async Task<ObservableCollection<ApprovalRequestList>> GetApprovalRequestList(long userId)
		{
			var route = $"{this._baseRoute}/approvalrequest/getapprovalrequestlist/{userId}";
			var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();
			var result = await retryPolicy.ExecuteAndCaptureAsync(() => base.GetAndErrorHandlingAsync(route));

			// GetResult rethrows the last captured exception if there is one; otherwise it returns
			// the body text that GetAndErrorHandlingAsync already read.
			return JsonConvert.DeserializeObject<ObservableCollection<ApprovalRequestList>>(MyPolicyExtensions.GetResult(result));
		}

		public async Task<ApprovalRequestModel> GetById(long approvalRequestId)
		{
			var route = $"{this._baseRoute}/approvalrequest/getbyid/{approvalRequestId}";
			var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();
			var result = await retryPolicy.ExecuteAndCaptureAsync(() => base.GetAndErrorHandlingAsync(route));

			return JsonConvert.DeserializeObject<ApprovalRequestModel>(MyPolicyExtensions.GetResult(result));
		}

		/// <summary>
		/// Método encargado de aprobar o rechazar una solicitud de aprobación
		/// </summary>
		/// <param name="approvalApprovalRequest"></param>
		/// <returns></returns>
		public async System.Threading.Tasks.Task ApproveOrReject(ApprovalRequestModel approvalApprovalRequest)
		{
			var route = $"{this._baseRoute}/approvalrequest/approveorreject";
			var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();
			// PostAsync reserializes the model on each attempt, so one call can reach the server
			// up to six times.
			var result = await retryPolicy.ExecuteAndCaptureAsync(() => base.PostAndHandleErrorAsync(route, approvalApprovalRequest));

			// ExecuteAndCaptureAsync holds the exception instead of throwing it, so it is rethrown
			// here for the caller.
			if (result.FinalException != null)
			{
				throw result.FinalException;
			}
		}
	}
}
