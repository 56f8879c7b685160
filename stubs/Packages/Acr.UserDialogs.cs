// Stand-in for Acr.UserDialogs: there is no screen to draw a dialog on, so each dialog is printed
// to the console and kept in Shown, for the host and the tests to read what the user was told. A
// confirmation answers its OK button.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    /// <summary>
    /// Prints each dialog to the console instead of drawing it, and keeps alerts, confirmations and
    /// toasts in Shown.
    /// </summary>
    public enum MaskType { Black, Clear, Gradient, None }

    public enum ToastPosition { Bottom, Top }

    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
        public string Icon { get; set; }
        public Color BackgroundColor { get; set; }
        public Color MessageTextColor { get; set; }
        public TimeSpan Duration { get; set; }
        public ToastPosition Position { get; set; }
    }

    public interface IUserDialogs
    {
        IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
        void HideLoading();
        IDisposable Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);
        IDisposable Toast(ToastConfig config);
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogs();

        // Every alert, confirmation and toast shown, as printed (a loading spinner is printed only).
        public static readonly List<string> Shown = new List<string>();

        static IDisposable Show(string kind, string title, string message)
        {
            var line = $"[{kind}] " + (string.IsNullOrEmpty(title) ? "" : title + ": ") + message;
            if (kind != "loading")
                lock (Shown)
                    Shown.Add(line);
            Console.WriteLine(line);
            return new Closer();
        }

        public IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null) =>
            show ? Show("loading", null, title) : new Closer();

        /// <summary>
        /// Does nothing in this stub, unlike Acr.UserDialogs, which hides the loading dialog.
        /// </summary>
        public void HideLoading()
        {
        }

        public IDisposable Alert(string message, string title = null, string okText = null) => Show("alert", title, message);

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            Show("alert", title, message);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Answers true at once, unlike Acr.UserDialogs, which waits for the user's choice.
        /// </summary>
        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
        {
            Show("confirm", title, $"{message} -> {okText}");
            return Task.FromResult(true);
        }

        public IDisposable Toast(ToastConfig config) => Show("toast", null, config.Message);

        class Closer : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
