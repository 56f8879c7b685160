/*
 * Fetches the approval route of one document as a list of ApprovalRouteModel, following the same
 * GET, retry and deserialize path as the other read controllers.
 */
using RalleLia.Controllers.Interfaces;
using RalleLia.Exceptions;
using RalleLia.Models;
using IdentityModel;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Polly;
using Polly.Retry;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.Controllers
{
	public class ApprovalRouteController : BaseController, IApprovalRouteController
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="config"></param>
		public ApprovalRouteController(IConfiguration config) : base(config)
		{

		}

		/// <summary>
		/// Método encargado de obtener la ruta de aprobación de un documento
		/// </summary>
		/// <param name="approvalDocumentId"></param>
		/// <returns></returns>
		public async Task<ObservableCollection<ApprovalRouteModel>> GetByDocument(long approvalDocumentId)
		{
			var route = $"{this._baseRoute}/approvalroute/getbydocument/{approvalDocumentId}";
			var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();
			// Each attempt opens a new HttpClient and calls Authentication.GetAccessTokenAsync
			// again inside GetAndErrorHandlingAsync.
			var result = await retryPolicy.ExecuteAndCaptureAsync(() => base.GetAndErrorHandlingAsync(route));

			// A body of null deserializes to null rather than to an empty collection.
			return JsonConvert.DeserializeObject<ObservableCollection<ApprovalRouteModel>>(MyPolicyExtensions.GetResult(result));
		}
	}
}
