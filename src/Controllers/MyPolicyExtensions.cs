using RalleLia.Exceptions;
using RalleLia.Models;
using IdentityModel.Client;
using Polly;
using System.Net.Http;

namespace RalleLia.Controllers
{
	/// <summary>
	/// Clase encargada del manejo de errores
	/// </summary>
	public static class MyPolicyExtensions
	{
		/// <summary>
		/// Método encargado de obtener el resultado de las políticas de error
		/// </summary>
		/// <param name="capturedResult"></param>
		/// <returns></returns>
		public static string GetResult(PolicyResult<HttpResponseMessage> capturedResult)
		{
			if (capturedResult.FinalException != null)
			{
				throw capturedResult.FinalException;
			}
			var httpResponse = capturedResult.Result;
			if (!httpResponse.IsSuccessStatusCode)
			{
				switch (httpResponse.StatusCode)
				{
					case System.Net.HttpStatusCode.NotFound:
						throw new NotFoundApiException("API response indicating not found entity");
					case System.Net.HttpStatusCode.BadRequest:
						throw new BadRequestApiException("API response indicating bad request");
					case System.Net.HttpStatusCode.Conflict:
						throw new ConflictApiException("API response indicating conflict");
					default:
						throw new UnsuccessfulApiException($"API response indicating possible error, status code: " + httpResponse.StatusCode);
				}
			}

			return httpResponse.Content.ReadAsStringAsync().GetAwaiter().GetResult();
		}

		/// <summary>
		/// Método encargado de obtener el contenido ya leído del resultado de las políticas de error
		/// </summary>
		/// <param name="capturedResult"></param>
		/// <returns></returns>
		public static string GetResult(PolicyResult<string> capturedResult)
		{
			if (capturedResult.FinalException != null)
			{
				throw capturedResult.FinalException;
			}

			return capturedResult.Result;
		}
	}
}
