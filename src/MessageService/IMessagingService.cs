/*
 * Declares the app's user-message calls: a message driven by an exception, warnings from text,
 * from title and text or from an exception, and info; ShowWarning is the only synchronous member.
 */
using RalleLia.Exceptions;
using System;
using System.Threading.Tasks;

namespace RalleLia.MessageService
{
    public interface IMessagingService
    {
        Task ShowMessageAsync(RentariaException exception);
        Task ShowWarningAsync(string message);
        Task ShowWarningAsync(string title, string message);
        void ShowWarning(string message);
        Task ShowWarningAsync(Exception exception);
        Task ShowInfoAsync(string message);
    }
}
