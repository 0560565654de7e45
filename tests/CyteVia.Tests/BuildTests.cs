using Xunit;

namespace CyteVia.Tests
{
    public class BuildTests
    {
        [Fact]
        public void ProgramAssemblyLoads()
        {
            Assert.Equal("CyteVia", typeof(AccountType).Assembly.GetName().Name);
        }
    }
}
