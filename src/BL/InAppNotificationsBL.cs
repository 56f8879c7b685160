/*
 * Passes in-app notification calls to an injected IInAppNotifications store and adds a few
 * device-side steps. GetUnreadByTokenAsync sets the app icon badge to the number of unread items
 * it gets back. RegisterNotificationToken tags a push token with the running platform before
 * storing it. AssignUserToNotificationTokenAsync reads the token kept in SessionData, so it only
 * does anything after that token has been saved. All other methods forward to the store and
 * rethrow any failure.
 */
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Xamarin.Forms;
using RalleLia.Helpers;
using RalleLia.Models.Enums;

namespace RalleLia.BL
{
    public class InAppNotificationsBL
    {
        /// <summary>
        /// Set only by the constructor and used by every method, so it must be non-null before any
        /// call.
        /// </summary>
        IInAppNotifications inAppNotificationsStore;
        public InAppNotificationsBL(IInAppNotifications _inAppNotificationsStore = null)
        {
            inAppNotificationsStore = _inAppNotificationsStore;
        }

        public async Task<List<GetUnreadDTO>> GetUnreadAsync()
        {
            try
            {
                var resultat = await inAppNotificationsStore.GetUnreadAsync();
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (resultat != null && resultat.Count > 0)
                    {
                    }
                });
                // The list is returned as soon as the store answers. The action posted to the main
                // thread runs separately.
                return resultat;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<List<GetUnreadDTO>> GetUnreadByTokenAsync(string token)
        {
            try
            {
                var resultat = await inAppNotificationsStore.GetUnreadByTokenAsync(token);
                // The badge is a platform UI element, so the update is queued on the main thread.
                // BeginInvokeOnMainThread returns at once, so the caller can get the list before
                // the badge changes.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // A null result leaves this at zero, which clears the badge. Three unread
                    // items give a badge of 3.
                    int numberPendingMessages = 0;

                    if (resultat != null)
                    {
                        numberPendingMessages = resultat.Count;
                        
                    }

                    // The badge implementation is looked up through DependencyService on every
                    // call, so each platform project must register an IAppBadge.
                    IAppBadge badge = DependencyService.Get<IAppBadge>();
                    badge.SetNumberPendingMessages(numberPendingMessages);
                });
                return resultat;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Unlike GetUnreadByTokenAsync, the count methods return only the number and leave the
        /// badge alone.
        /// </summary>
        public async Task<int> GetNumberUnreadByTokenAsync(string token)
        {
            try
            {
                return await inAppNotificationsStore.GetNumberUnreadByTokenAsync(token);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<int> GetNumberUnreadAsync()
        {
            try
            {
                return await inAppNotificationsStore.GetNumberUnreadAsync();
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task MarkReadAsync(long id)
        {
            try
            {
                await inAppNotificationsStore.MarkReadAsync(id);
            }

            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task RegisterNotificationToken(string token)
        {
            try
            {
                var notificationToken = new NotificationTokenDTO
                {
                    Token = token,
                };

                // Only iOS and Android are mapped. On any other runtime platform,
                // NotificationPlatformSource keeps its default value.
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        notificationToken.NotificationPlatformSource = ESourcePlatform.IOS;
                        break;
                    case Device.Android:
                        notificationToken.NotificationPlatformSource = ESourcePlatform.ANDROID;
                        break;
                }
                await inAppNotificationsStore.RegisterNotificationToken(notificationToken);
            }

            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        public async Task AssignUserToNotificationTokenAsync()
        {
            try
            {
                // If no token has been stored yet, the method returns without calling the store
                // and without an error.
                if (!String.IsNullOrEmpty(SessionData.NotificationToken))
                {
                    await inAppNotificationsStore.AssignUserToNotificationTokenAsync(SessionData.NotificationToken);
                }
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
