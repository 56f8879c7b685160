using Acr.UserDialogs;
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
using System.Threading.Tasks;

namespace RalleLia.Controllers
{
	/// <summary>
	/// Controlador de lógica para logo
	/// </summary>
	public class LogoController : BaseController, ILogoController
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="config"></param>
		public LogoController(IConfiguration config) : base(config)
		{
		}

		/// <summary>
		/// Método encargado de obtener el logo
		/// </summary>
		/// <returns></returns>
		public async Task<LogoModel> Get()
		{
			var route = $"{this._baseRoute}/logo/getmethod";
			var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();
			var result = await retryPolicy.ExecuteAndCaptureAsync(() => base.GetAndErrorHandlingAsync(route));

			return JsonConvert.DeserializeObject<LogoModel>(MyPolicyExtensions.GetResult(result));
		}
	}
}
