using Polly;
using Polly.Retry;
using Polly.Timeout;
using System;
using System.Net.Http;

namespace RalleLia.Controllers
{
	public static class RetryPolicies
	{
		/// <summary>
		/// Método encargado de obtener el tiempo de espera y la política de reintento http
		/// </summary>
		/// <returns></returns>
		public static AsyncRetryPolicy GetHttpClientTimeoutRetryPolicy()
		{
			return Policy
			   .Handle<HttpRequestException>()
			   .Or<TimeoutRejectedException>()
			   .Or<Exception>()
			   .WaitAndRetryAsync(5, (retryCount, context) => TimeSpan.FromSeconds(10),
								  (exception, delay, retryCount, context) =>
								  {
									  Console.WriteLine($"Tiempo de espera y método a reintentar: {delay}");
								  });
		}
	}
}
