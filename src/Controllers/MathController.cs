/*
 * Posts a MathModel to the math endpoint and returns the MathModel the server sends back. Unlike
 * the read controllers, it builds the HttpClient and fetches the access token once. The retry
 * policy then calls PostAsync repeatedly on that same client, and HTTP status codes are mapped
 * only after the policy finishes.
 */
using RalleLia.Controllers.Interfaces;
using RalleLia.Exceptions;
using RalleLia.Models;
using IdentityModel.Client;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Polly;
using Polly.Retry;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLia.Controllers
{
	/// <summary>
	/// Controlador de las matemáticas
	/// </summary>
	public class MathController : BaseController, IMathController
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="config"></param>
		public MathController(IConfiguration config) : base(config)
		{
		}

		/// <summary>
		/// Método encargado de obtener el modelo de matemáticas
		/// </summary>
		/// <returns></returns>
		public async Task<MathModel> GetMathModel(MathModel data)
		{
			var route = $"{this._baseRoute}/math/getmathmodel";
			using (var client = new HttpClient()
			{
				BaseAddress = new Uri(_config.GetValue<string>("BaseRoute")),
				Timeout = new TimeSpan(this.HttpClientTimeoutSeconds * TimeSpan.TicksPerSecond)
			})
			{
				var accessToken = await Authentication.GetAccessTokenAsync();
				client.SetBearerToken(accessToken);
				var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();
				// Retries happen only when PostAsync throws, and data is reserialized on each
				// attempt.
				var result = await retryPolicy.ExecuteAndCaptureAsync(() => base.PostAsync(client, route, data));

				if (result.FinalException != null)
				{
					throw result.FinalException;
				}

				// GetResult throws a status-specific exception for any non-success response before
				// it reads the body.
				return JsonConvert.DeserializeObject<MathModel>(MyPolicyExtensions.GetResult(result));
			}
		}
	}
}
