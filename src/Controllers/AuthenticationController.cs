/*
 * Sends login, device-token, logout and password-reset requests to the authentication endpoints.
 * Unlike the read controllers, each method builds its own HttpClient with a relative route and
 * fetches one access token before the retry loop. It then calls PostAsync directly, so every
 * attempt reuses that client and token. The shared policy retries exceptions such as timeouts, and
 * HTTP status codes are judged afterwards. AuthenticateUser turns every failure into a status on
 * the returned model, while the other methods throw. LogOut is public on the class but is not
 * declared in IAuthenticationController.
 */
using RalleLia.Controllers.Interfaces;
using RalleLia.Exceptions;
using RalleLia.Models;
using IdentityModel;
using IdentityModel.Client;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Polly;
using Polly.Retry;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace RalleLia.Controllers
{
	public class AuthenticationController : BaseController, IAuthenticationController
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="config"></param>
		public AuthenticationController(IConfiguration config) : base(config)
		{

		}

		/// <summary>
		/// Lógica encargada de procesar el inicio de sesión mediante el endpoint de autenticación
		/// </summary>
		/// <param name="loginRequest"></param>
		/// <returns></returns>
		public async Task<AuthenticateUserModel> AuthenticateUser(LoginRequest loginRequest)
		{
			AuthenticateUserModel authenticateUserModel;

			// The relative route below resolves against BaseAddress by standard Uri rules, so
			// BaseRoute needs a trailing slash or its last path segment is replaced.
			// HttpClientTimeoutSeconds comes from configuration: for 30 seconds the timeout is 30
			// × 10,000,000 = 300,000,000 ticks. A missing key gives 0, which HttpClient rejects as
			// a timeout.
			using var client = new HttpClient()
			{
				BaseAddress = new Uri(_config.GetValue<string>("BaseRoute")),
				Timeout = new TimeSpan(this.HttpClientTimeoutSeconds * TimeSpan.TicksPerSecond)
			};

			// The token is fetched outside the policy, so a failure here is not retried and
			// propagates to the caller instead of becoming BackendUnreachable.
			var accessToken = await Authentication.GetAccessTokenAsync();
			client.SetBearerToken(accessToken);
			var politica = RetryPolicies.GetHttpClientTimeoutRetryPolicy();

			// The policy retries only when PostAsync throws; a non-success response counts as a
			// normal result and is returned on the first attempt.
			var resultado = await politica.ExecuteAndCaptureAsync(() => PostAsync(client, "authentication/authenticateuser", loginRequest));

			// Reached when all six attempts threw, for example on repeated timeouts.
			if (resultado.FinalException != null)
			{
				authenticateUserModel = new AuthenticateUserModel()
				{
					Status = AuthenticateUserModel.AutheticationStatus.BackendUnreachable,
				};
				return authenticateUserModel;
			}
			try
			{
				var httpResponseMessage = resultado.Result;

				if (httpResponseMessage.IsSuccessStatusCode)
				{
					// Status is not read from the body; it is set here after deserializing.
					authenticateUserModel = JsonConvert.DeserializeObject<AuthenticateUserModel>(await httpResponseMessage.Content.ReadAsStringAsync());
					authenticateUserModel.Status = AuthenticateUserModel.AutheticationStatus.Successful;


					return authenticateUserModel;
				}
				else
				{
					// GenerateApiErrorHandling throws for every status, including 401 from bad
					// credentials. The catch below turns that exception, or a deserialization
					// error, into BackendUnreachable.
					this.GenerateApiErrorHandling(httpResponseMessage);
				}
			}
			catch (Exception e)
			{
				authenticateUserModel = new AuthenticateUserModel()
				{
					Status = AuthenticateUserModel.AutheticationStatus.BackendUnreachable
				};

				return authenticateUserModel;
			}

			return default;
		}

		/// <summary>
		/// Método encargado de registrar el token del dispositivo si aún no ha sido registrado en la base de datos
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public async Task<AuthenticateUserModel> RegisterDeviceToken(RegisterDeviceTokenRequest request)
		{
			var route = $"authentication/registerdevicetoken";
			using var client = new HttpClient()
			{
				BaseAddress = new Uri(_config.GetValue<string>("BaseRoute")),
				Timeout = new TimeSpan(this.HttpClientTimeoutSeconds * TimeSpan.TicksPerSecond)
			};

			var accessToken = await Authentication.GetAccessTokenAsync();
			client.SetBearerToken(accessToken);
			var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();

			// GetResult below maps non-success statuses to NotFound, BadRequest, Conflict or
			// UnsuccessfulApiException, and a 401 falls into UnsuccessfulApiException there.
			var result = await retryPolicy.ExecuteAndCaptureAsync(() => PostAsync(client, route,request));

			if (result.FinalException != null)
			{
				throw result.FinalException;
			}
			return JsonConvert.DeserializeObject<AuthenticateUserModel>(MyPolicyExtensions.GetResult(result));
		}

		/// <summary>
		/// Método encargado de desvincular el token del usuario
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public async Task<bool> LogOut(UnRegisterDeviceTokenRequest request)
		{
			string route = "authentication/logout";
			using var client = new HttpClient()
			{
				BaseAddress = new Uri(_config.GetValue<string>("BaseRoute")),
				Timeout = new TimeSpan(this.HttpClientTimeoutSeconds * TimeSpan.TicksPerSecond)
			};
			var accessToken = await Authentication.GetAccessTokenAsync();
			client.SetBearerToken(accessToken);
			var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();

			var result = await retryPolicy.ExecuteAndCaptureAsync(() => PostAsync(client, route, request));

			if (result.FinalException != null)
			{
				throw result.FinalException;
			}
			return JsonConvert.DeserializeObject<bool>(MyPolicyExtensions.GetResult(result));
		}

		/// <summary>
		/// Lógica encargada de enviar el código de restableciensia de contraseña a través del endpoint de autenticación
		/// </summary>
		/// <param name="email"></param>
		/// <returns></returns>
		public async System.Threading.Tasks.Task SendResetPasswordCode(string email)
		{
			using var client = new HttpClient()
			{
				BaseAddress = new Uri(_config.GetValue<string>("BaseRoute")),
				Timeout = new TimeSpan(this.HttpClientTimeoutSeconds * TimeSpan.TicksPerSecond)
			};

			var accessToken = await Authentication.GetAccessTokenAsync();
			client.SetBearerToken(accessToken);
			var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();

			// The anonymous object serializes as a JSON object with a single email property.
			var result = await retryPolicy.ExecuteAndCaptureAsync(() => PostAsync(client, "authentication/sendresetpasswordcode", new { email }));

			if (result.FinalException != null)
			{
				throw result.FinalException;
			}
		}

		/// <summary>
		/// Lógica encargada de resetear la contraseña a través del endpoint de usuario
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public async System.Threading.Tasks.Task ResetPassword(ResetPasswordRequest request)
		{
			using var client = new HttpClient()
			{
				BaseAddress = new Uri(_config.GetValue<string>("BaseRoute")),
				Timeout = new TimeSpan(this.HttpClientTimeoutSeconds * TimeSpan.TicksPerSecond)
			};

			var accessToken = await Authentication.GetAccessTokenAsync();
			client.SetBearerToken(accessToken);
			var retryPolicy = RetryPolicies.GetHttpClientTimeoutRetryPolicy();

			var result = await retryPolicy.ExecuteAndCaptureAsync(() => PostAsync(client, "authentication/resetpassword", request));

			if (result.FinalException != null)
			{
				throw result.FinalException;
			}
		}
	}
}
