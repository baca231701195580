using System;
using Encore.ReportsManagement.Contract.Factories;
using Xunit;

namespace Encore.ReportsManagement.Tests
{
    public class FactoryTests
    {
        [Fact]
        public void AnInterfaceThatIsNotRegisteredThrows()
        {
            Assert.Throws<InvalidOperationException>(() => ReportsManagementFactory.GetObject<IDisposable>());
        }
    }
}
