/*
 * Reads one Models.Task by id and posts a Models.Task to the task endpoints. Each call runs
 * through BaseController helpers under the shared retry policy.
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

namespace RalleLia.Controllers
{
	public class TaskController : BaseController, ITaskController
	{
		public TaskController(IConfiguration config) : base(config)
		{
		}

		/// <summary>
		/// Models.Task is qualified because System.Threading.Tasks.Task is also in scope.
		/// </summary>
		public async Task<Models.Task> GetMethod(int id)
		{
			var route = $"{this._baseRoute}/task/getmethod/{id}";
			var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();
			var result = await retryPolicy.ExecuteAndCaptureAsync(() => base.GetAndErrorHandlingAsync(route));
			// GetResult repeats this check, so either one rethrows the last captured exception.
			if (result.FinalException != null)
			{
				throw result.FinalException;
			}
			return JsonConvert.DeserializeObject<Models.Task>(MyPolicyExtensions.GetResult(result));
		}

		public async System.Threading.Tasks.Task PostMethod(Models.Task task)
		{
			var route = $"{this._baseRoute}/task/postmethod";
			var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();
			// Up to six attempts are made. Any non-success status becomes an exception inside
			// PostAndHandleErrorAsync, and that exception is retried too.
			var result = await retryPolicy.ExecuteAndCaptureAsync(() => base.PostAndHandleErrorAsync(route, task));
			if (result.FinalException != null)
			{
				throw result.FinalException;
			}
		}
	}
}
