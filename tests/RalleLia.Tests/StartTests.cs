using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Stubs.Platform;
using Xunit;

namespace RalleLia.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task Startup_reads_the_shipped_settings()
        {
            PlatformStub.Init();
            await PlatformStub.MainThread.InvokeAsync(() => Startup.Init());
            Assert.StartsWith("http://127.0.0.1:", Startup.URL_API);
            Assert.NotNull(Startup.ServiceProvider.GetService<System.Net.Http.IHttpClientFactory>());
        }
    }
}
