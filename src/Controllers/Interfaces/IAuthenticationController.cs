/*
 * Contract for the authentication calls. AuthenticationController implements it and also exposes
 * LogOut, which callers typed as this interface can't reach.
 */
using RalleLia.Models;
using System.Threading.Tasks;

namespace RalleLia.Controllers.Interfaces
{
	/// <summary>
	/// Interfaces para el controlador de autenticación
	/// </summary>
	public interface IAuthenticationController
	{
		Task<AuthenticateUserModel> AuthenticateUser(LoginRequest loginRequest);
		Task<AuthenticateUserModel> RegisterDeviceToken(RegisterDeviceTokenRequest request);
		System.Threading.Tasks.Task SendResetPasswordCode(string email);
		System.Threading.Tasks.Task ResetPassword(ResetPasswordRequest request);
	}
}
