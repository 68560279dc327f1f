extern alias ReadService;
extern alias StaffReadService;
using Xunit;

namespace Biometric.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void CatalogNameComesFromTheAcademicYearDescription()
        {
            Assert.Equal("2627", ReadService::ReadService.clsReadGenaral.getConShort("2026-2027"));
            Assert.Equal("2627", StaffReadService::StaffReadService.Class.clsReadGenaral.getConShort("2026-2027"));
            Assert.Equal("2627", MainService.Class.clsMainGenaeral.getConShort("2026-2027"));
        }
    }
}
