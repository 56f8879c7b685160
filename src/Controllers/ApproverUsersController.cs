using RalleLia.Controllers.Interfaces;
using RalleLia.Exceptions;
using RalleLia.Models;
using IdentityModel.Client;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Polly;
using Polly.Retry;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.Controllers
{
	/// <summary>
	/// Clase de los aprobadores por documento/solicitud a aprobar
	/// </summary>
	public class ApproverUsersController : BaseController, IApproverUsersController
	{
		public ApproverUsersController(IConfiguration config) : base(config)
		{

		}

		/// <summary>
		/// Método encargado de obtener la lista de aprobadores por documento
		/// </summary>
		/// <param name="approvalDocumentId">Id del documento por cual recolectar los aprobadores</param>
		/// <returns></returns>
		public async Task<List<ApprovalRouteModel>> GetApproverUsersList(int approvalDocumentId)
		{
			var route = $"{this._baseRoute}/approverusers/getmethod/{approvalDocumentId}";
			var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();
			var result = await retryPolicy.ExecuteAndCaptureAsync(() => base.GetAndErrorHandlingAsync(route));

			return JsonConvert.DeserializeObject<List<ApprovalRouteModel>>(MyPolicyExtensions.GetResult(result));
		}
	}
}
