/*
 * Stands in for the users API client with canned answers and no network traffic. Some methods wait
 * a fixed time through MockUtilities.SimulateLoad before answering, while others answer at once.
 * Several return hard-coded users or constant true/1 values whatever their arguments are. Members
 * it does not simulate throw NotImplementedException.
 */
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Mock
{
    public class MockUsersApiClient : IUsersApiClient
    {
        /// <summary>
        /// Set by the constructor and by SetUserId.
        /// </summary>
        long _userId;

        public MockUsersApiClient(long userId)
        {
            _userId = userId;
        }
        public void SetUserId(long userId)
        {
            _userId = userId;
        }
        /// <summary>
        /// Every caller is treated as a Manager, after the simulated one-second delay.
        /// </summary>
        public async Task<ERole> GetRoleAsync()
        {
            await MockUtilities.SimulateLoad();
            return ERole.Manager;
        }

        public async Task<bool> ChangeRoleAsync(long userId, ERole newRole)
        {
            await MockUtilities.SimulateLoad();
            return true;
        }

        public async Task<List<User>> GetAllAsync()
        {
            await MockUtilities.SimulateLoad();
            return new List<User>();
        }

        public async Task<long> GetCustomerIdAsync()
        {
            // There is no await here, so the task is already complete when it is returned.
            return 1;
        }

        /// <summary>
        /// Intentionally does nothing; the mock needs no token.
        /// </summary>
        public void SetAccessToken(string accessToken)
        {
            
        }

        public async Task<bool> RecoverPasswordAsync(string email)
        {
            await MockUtilities.SimulateLoad();
            return true;
        }

        public async Task<User> GetByIdAsync(long id, bool checkToken)
        {
            // Id 1 gives a user who is not working; any other id gives user 2, who is working, so
            // tests can exercise both workday states. checkToken is ignored.
            if(id == 1)
            {
                return new User { Id = 1, CustomerId=1, Email="test@test.com", WorkdayStatus= EWorkDayStatus.NotWorking, Role = ERole.Manager, Name = "test" };
            } else
            {
                return new User { Id = 2, CustomerId = 1, Email = "test@test.com", WorkdayStatus = EWorkDayStatus.Working, Role = ERole.Manager, Name="test 2" };
            }
           
        }

        public async Task<bool> IsEmailValidated()
        {
            return true;
        }

        public async Task<bool> UploadPhotoAsync(byte[] photo, string photoName)
        {
            return true;
        }

        public async Task<bool> ResendNewUserEmailAsync(string email)
        {
            return true;
        }

        public async Task<User> GetByPinAsync(string pin)
        {
            // The pin is ignored; every pin resolves to the working user 2.
            return new User { Id = 2, CustomerId = 1, Email = "test@test.com", WorkdayStatus = EWorkDayStatus.Working, Role = ERole.Manager, Name = "test 2" };
        }

        public async Task<bool> AddEmailNotificationOnTimeRecordAsync(long targetUserId)
        {
            return true;
        }

        public async Task<bool> RemoveEmailNotificationOnTimeRecordAsync(long targetUserId)
        {
            return true;
        }

        public async Task<bool> IsEmailNotificationOnTimeRecordActivatedAsync(long targetUserId)
        {
            // Notifications always report as active, even though the add and remove calls change
            // nothing.
            return true;
        }

        public async Task<int> GetNumberAsync()
        {
            return 1;
        }

        public async Task<int> GetNumberEnabledAsync()
        {
            return 1;
        }

        /// <summary>
        /// These methods are not async, so the exception is thrown when the method is called,
        /// before any task exists to await.
        /// </summary>
        public Task<User> GetRequestUserAsync(ENoInternetConnectionResponse noInternetConnectionResponse = ENoInternetConnectionResponse.THROW_EXCEPTION)
        {
            throw new NotImplementedException();
        }

        public Task<bool> AssignManagedUsers(long managedById, List<long> managedIds)
        {
            throw new NotImplementedException();
        }

        public Task<List<long>> GetAssignedUsersId(long managedById)
        {
            throw new NotImplementedException();
        }

        public Task<List<UserIdName>> GetAssignedUsersIdName(long managedById)
        {
            throw new NotImplementedException();
        }

        public Task<bool> IsEmailAlreadyRegistered(string email)
        {
            throw new NotImplementedException();
        }

        public Task<bool> EnableTimeRecordAssistanceAsync(long userId)
        {
            throw new NotImplementedException();
        }

        public Task<bool> DisableTimeRecordAssistanceAsync(long userId)
        {
            throw new NotImplementedException();
        }
    }
}
