/*
 * Parses a module XML string with moduleType.Load and checks that name, ID, the call attributes,
 * the parameter list, the result type and the action id all come through as strings.
 */
using NUnit.Framework;

namespace StatisticsUI.Tests
{
    [TestFixture]
    public class ModuleTests
    {
        [Test]
        public void LoadReadsTheCallResultsAndAction()
        {
            var module = moduleType.Load(
                "<module name=\"statistics\" ID=\"12\">" +
                "<call caller=\"console\" module=\"statistics\" method=\"Refresh\" run_in_background=\"1\" broadcast=\"0\">" +
                "<params><param name=\"isDbEmpty\" ID=\"1\" value=\"false\" type=\"3\" /><param name=\"tab\" ID=\"2\" value=\"dashboard\" type=\"1\" /></params>" +
                "</call><results><result type=\"2\" /></results><action id=\"7\" /></module>");

            Assert.AreEqual("statistics", module.name);
            Assert.AreEqual("12", module.ID);
            Assert.AreEqual(new[] { "console", "statistics", "Refresh", "1", "0" },
                new[] { module.call.caller, module.call.module, module.call.method, module.call.run_in_background, module.call.broadcast });
            // The params element maps to an array in document order, so index 1 is the tab
            // parameter.
            Assert.AreEqual(2, module.call.@params.Length);
            Assert.AreEqual(new[] { "tab", "2", "dashboard", "1" },
                new[] { module.call.@params[1].name, module.call.@params[1].ID, module.call.@params[1].value, module.call.@params[1].type });
            // results wraps a single result element, not an array.
            Assert.AreEqual("2", module.results.result.type);
            Assert.AreEqual("7", module.action.id);
        }
    }
}
