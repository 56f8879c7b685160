using RalleLia.Exceptions;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Polly;
using Polly.Retry;
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using IdentityModel.Client;
using IdentityModel;

namespace RalleLia.Controllers
{
	/// <summary>
	/// Clase base para todos los servicios a realizar por la IxriBex API
	/// </summary>
	public class BaseController
	{
		public int HttpClientTimeoutSeconds;
		public int PollyPolicyWaitAndRetrySeconds => 1;
		public int PollyPolicyRetries => 5;
		public int PageSize => 15;
		public int MaxImageWidth => 600;
		public int ImageQuality => 70;

		protected IConfiguration _config;
		protected readonly string _baseRoute;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="config"></param>
		public BaseController(IConfiguration config)
		{
			this._config = config;
			this._baseRoute = this._config.GetValue<string>("BaseRoute");
			this.HttpClientTimeoutSeconds = this._config.GetValue<int>("HttpClientTimeoutSeconds");
		}

		/// <summary>
		/// Envía una solicitud POST al API
		/// </summary>
		/// <param name="client"></param>
		/// <param name="route"></param>
		/// <param name="o"></param>
		/// <param name="timeoutOverride"></param>
		/// <returns></returns>
		protected async Task<HttpResponseMessage> PostAsync(HttpClient client, string route, object o, int timeoutOverride = default)
		{
			string convertedObject = JsonConvert.SerializeObject(o, new JsonSerializerSettings
			{
				DateTimeZoneHandling = DateTimeZoneHandling.Local,
				ReferenceLoopHandling = ReferenceLoopHandling.Ignore
			});

			HttpContent httpContent = new StringContent(convertedObject, Encoding.UTF8, @"application/json");

			// Sobre escribir el tiempo de respuesta si es requerido, si no se utiliza el (por defecto) del BaseController.
			if (timeoutOverride != default && timeoutOverride > 0)
			{
				client.Timeout = new TimeSpan(timeoutOverride * TimeSpan.TicksPerSecond);
			}

			return await client.PostAsync(route, httpContent);
		}

		/// <summary>
		/// Envía una solicitud POST al API y se encarga del manejo de errores
		/// </summary>
		/// <param name="route"></param>
		/// <param name="o"></param>
		/// <param name="timeoutOverride"></param>
		/// <returns></returns>
		protected async Task PostAndHandleErrorAsync(string route, object o, int timeoutOverride = default)
		{
			using var client = new HttpClient()
			{
				BaseAddress = new Uri(_config.GetValue<string>("BaseRoute")),
				Timeout = new TimeSpan(this.HttpClientTimeoutSeconds * TimeSpan.TicksPerSecond)
			};

			var accessToken = await Authentication.GetAccessTokenAsync();
			client.SetBearerToken(accessToken);
			using var httpResponseMessage = await PostAsync(client, route, o, timeoutOverride);

			if (!httpResponseMessage.IsSuccessStatusCode)
			{
				this.GenerateApiErrorHandling(httpResponseMessage);
			}
		}

		/// <summary>
		/// Envía una solicitud put al API
		/// </summary>
		/// <param name="client"></param>
		/// <param name="route"></param>
		/// <param name="o"></param>
		/// <param name="timeoutOverride"></param>
		/// <returns></returns>
		protected async Task<HttpResponseMessage> PutAsync(HttpClient client, string route, object o, int timeoutOverride = default)
		{
			string convertedObject = JsonConvert.SerializeObject(o, new JsonSerializerSettings
			{
				DateTimeZoneHandling = DateTimeZoneHandling.Local,
				ReferenceLoopHandling = ReferenceLoopHandling.Ignore
			});

			HttpContent httpContent = new StringContent(convertedObject, Encoding.UTF8, @"application/json");

			// Sobre escribir el tiempo de respuesta si es requerido, si no se utiliza el (por defecto) del BaseController.
			if (timeoutOverride != default && timeoutOverride > 0)
			{
				client.Timeout = new TimeSpan(timeoutOverride * TimeSpan.TicksPerSecond);
			}

			return await client.PutAsync(route, httpContent);
		}

		/// <summary>
		/// Envía un solicitud PUT al API y se encarga del manejo de errores
		/// </summary>
		/// <param name="route"></param>
		/// <param name="o"></param>
		/// <param name="timeoutOverride"></param>
		/// <returns></returns>
		protected async Task PutAndHandleErrorAsync(string route, object o, int timeoutOverride = default)
		{
			using var client = new HttpClient()
			{
				BaseAddress = new Uri(_config.GetValue<string>("BaseRoute")),
				Timeout = new TimeSpan(this.HttpClientTimeoutSeconds * TimeSpan.TicksPerSecond)
			};

			var accessToken = await Authentication.GetAccessTokenAsync();
			client.SetBearerToken(accessToken);
			using var httpResponseMessage = await PutAsync(client, route, o, timeoutOverride);

			if (!httpResponseMessage.IsSuccessStatusCode)
			{
				this.GenerateApiErrorHandling(httpResponseMessage);
			}
		}

		/// <summary>
		/// Envía un solicitud GET al API.
		/// </summary>
		/// <param name="client"></param>
		/// <param name="route"></param>
		/// <returns>Retorna el Task donde visualizar el resultado del HttpResponseMessageasíncrono para saber si tuvo éxito o no. Y en el primero caso se puede acceder a la propiedad Content del mismo para obtener la respuesta.</returns>
		protected async Task<HttpResponseMessage> GetAsync(HttpClient client, string route)
		{
			return await client.GetAsync(route);
		}

		/// <summary>
		/// Envía una solicitud GET al API y se encarga del manejo de errores
		/// </summary>
		/// <param name="route"></param>
		/// <returns></returns>
		protected async Task<string> GetAndErrorHandlingAsync(string route)
		{
			using var client = new HttpClient()
			{
				BaseAddress = new Uri(_config.GetValue<string>("BaseRoute")),
				Timeout = new TimeSpan(this.HttpClientTimeoutSeconds * TimeSpan.TicksPerSecond)
			};

			var accessToken = await Authentication.GetAccessTokenAsync();
			client.SetBearerToken(accessToken);

			using var httpResponseMessage = await GetAsync(client, route);

			if (!httpResponseMessage.IsSuccessStatusCode)
			{
				this.GenerateApiErrorHandling(httpResponseMessage);
			}
			return await httpResponseMessage.Content.ReadAsStringAsync();
		}

		protected async Task<bool> DeleteAndErrorHandlingAsync(string route)
		{
			using var client = new HttpClient()
			{
				BaseAddress = new Uri(_config.GetValue<string>("BaseRoute")),
				Timeout = new TimeSpan(this.HttpClientTimeoutSeconds * TimeSpan.TicksPerSecond)
			};

			var accessToken = await Authentication.GetAccessTokenAsync();
			client.SetBearerToken(accessToken);

			using var httpResponseMessage = await client.DeleteAsync(route);

			if (!httpResponseMessage.IsSuccessStatusCode)
			{
				this.GenerateApiErrorHandling(httpResponseMessage);
				return false;
			}

			return true;
		}

		protected void GenerateApiErrorHandling(HttpResponseMessage httpResponseMessage)
		{
			switch (httpResponseMessage.StatusCode)
			{
				case System.Net.HttpStatusCode.NotFound:
					throw new NotFoundApiException("API response indicating not found entity");
				case System.Net.HttpStatusCode.BadRequest:
					throw new BadRequestApiException("API response indicating bad request");
				case System.Net.HttpStatusCode.Unauthorized:
					throw new UnauthorizedApiException("API response indicating unauthorized");
				case System.Net.HttpStatusCode.Conflict:
					throw new ConflictApiException("API response indicating conflict");
				default:
					throw new UnsuccessfulApiException($"API response indicating possible error, status code: " + httpResponseMessage.StatusCode);
			}
		}
	}
}
