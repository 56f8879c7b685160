using System.Threading.Tasks;
using RalleLia.Helpers;
using RalleLia.Models.Enums;
using Xunit;

namespace RalleLia.Tests
{
    [Collection("App")]
    public class AccountJobsTests
    {
        readonly AppFixture f;
        public AccountJobsTests(AppFixture f) { this.f = f; }

        [Fact]
        public async Task Helpers_register_a_company_and_add_an_employee()
        {
            await f.NewCompanyAsync();
            Assert.Equal(ERole.Manager, SessionData.LoggedUser.Role);
            var employee = await f.AddUserAsync(ERole.Employee);
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            Assert.Equal(ERole.Employee, SessionData.LoggedUser.Role);
        }
    }
}
