/*
 * Checks each trigger class's label, title, description, icons and help topic, and how texts and
 * topics change with Library.Installed. The triggers are found by reflection over TriggerAttribute
 * in the assembly that defines Trigger; they are built once and shared by every test. Tests change
 * the static suite setting, so Dispose sets it back to HostSuite.Enterprise, which xUnit calls
 * after each test.
 */
using System;
using System.Linq;
using AutoMate.Triggers;
using AutoMate.Triggers.Stock;
using AutoMate.Utilities.v11;
using Xunit;

namespace Tests
{
    public class TriggerBrandingTests : IDisposable
    {
        /// <summary>
        /// One instance per type marked with TriggerAttribute, built through its parameterless
        /// constructor. If any marked type cannot be built, this static initialiser throws and
        /// every test here fails.
        /// </summary>
        private static readonly Trigger[] Triggers = typeof(Trigger).Assembly.GetTypes()
            .Where(t => Attribute.IsDefined(t, typeof(TriggerAttribute)))
            .Select(t => (Trigger)Activator.CreateInstance(t)).ToArray();

        public void Dispose()
        {
            Library.Installed = HostSuite.Enterprise;
        }

        [Fact]
        public void EveryTriggerHasItsTextsAndIcons()
        {
            // The count pins the set of triggers. Adding one means changing this number and adding
            // a help topic row.
            Assert.Equal(14, Triggers.Length);
            foreach (var trigger in Triggers)
            {
                Assert.False(string.IsNullOrEmpty(trigger.Label));
                Assert.False(string.IsNullOrEmpty(trigger.Title));
                Assert.False(string.IsNullOrEmpty(trigger.Description));
                var icons = new[] { trigger.TriggerIcon16, trigger.TriggerIcon24, trigger.TriggerIcon32, trigger.TriggerIcon48, trigger.TriggerIcon64 };
                // Each icon's width and height must match the size in its property name.
                Assert.Equal(new[] { 16, 24, 32, 48, 64 }, icons.Select(icon => icon.Width));
                Assert.Equal(new[] { 16, 24, 32, 48, 64 }, icons.Select(icon => icon.Height));
            }
        }

        /// <summary>
        /// Each row gives the trigger type, the suite to check under, the topic expected there, and
        /// the topic expected under the other suite.
        /// </summary>
        [Theory]
        [InlineData(typeof(FileTrigger), HostSuite.Enterprise, HelpTopics.ART021, HelpTopics.CMS1004)]
        [InlineData(typeof(KeyEventTrigger), HostSuite.Enterprise, HelpTopics.ART023, HelpTopics.CMS1006)]
        [InlineData(typeof(PerformanceTrigger), HostSuite.Enterprise, HelpTopics.ART024, HelpTopics.CMS1007)]
        [InlineData(typeof(DatabaseTrigger), HostSuite.Enterprise, HelpTopics.ART018, HelpTopics.CMS1002)]
        [InlineData(typeof(EventLogTrigger), HostSuite.Enterprise, HelpTopics.ART020, HelpTopics.CMS1003)]
        [InlineData(typeof(IdleTrigger), HostSuite.ObraNix, HelpTopics.HelpP4DTriggerIdle, HelpTopics.HelpTriggerIdle)]
        [InlineData(typeof(ProcessTrigger), HostSuite.ObraNix, HelpTopics.HelpP4DTriggerProcess, HelpTopics.HelpTriggerProcess)]
        [InlineData(typeof(SNMPTrigger), HostSuite.ObraNix, HelpTopics.HelpP4DTriggerSNMP, HelpTopics.HelpTriggerSNMP)]
        [InlineData(typeof(SharePointTrigger), HostSuite.ObraNix, HelpTopics.HelpP4DTriggerSharePoint, HelpTopics.HelpTriggerSharePoint)]
        [InlineData(typeof(StartupTrigger), HostSuite.ObraNix, HelpTopics.HelpP4DTriggerStartup, HelpTopics.HelpTriggerStartup)]
        [InlineData(typeof(WindowTrigger), HostSuite.ObraNix, HelpTopics.HelpP4DTriggerWindow, HelpTopics.HelpTriggerWindow)]
        [InlineData(typeof(ScheduleTrigger), HostSuite.SimpleOla, HelpTopics.SimpleOla_Trigger_Schedule, HelpTopics.AMP_Overview_Trigger_Schedule)]
        [InlineData(typeof(ServiceTrigger), HostSuite.SimpleOla, HelpTopics.SimpleOla_Trigger_Service, HelpTopics.AMP_Overview_Trigger_Service)]
        [InlineData(typeof(WMITrigger), HostSuite.Windows, HelpTopics.TriggerWMIWindows, HelpTopics.TriggerWMILinux)]
        public void HelpTopicFollowsTheSuite(Type type, HostSuite suite, HelpTopics topic, HelpTopics otherTopic)
        {
            var trigger = Triggers.Single(t => t.GetType() == type);
            Library.Installed = suite;
            Assert.Equal(topic, trigger.HelpTopic);
            // The other suite is TaskService when the row's suite is Enterprise, and Enterprise
            // otherwise, so each row checks the topic in two suites.
            Library.Installed = suite == HostSuite.Enterprise ? HostSuite.TaskService : HostSuite.Enterprise;
            Assert.Equal(otherTopic, trigger.HelpTopic);
        }

        [Fact]
        public void StartupTextsFollowTheSuite()
        {
            // The startup trigger's three texts switch between startup wording and logon wording
            // with the suite.
            var startup = new StartupTrigger();
            Library.Installed = HostSuite.ObraNix;
            Assert.Equal(new[] { "Startup", "Startup Trigger", "Starts the task when the task service starts or a user logs in." },
                new[] { startup.Label, startup.Title, startup.Description });
            Library.Installed = HostSuite.Enterprise;
            Assert.Equal(new[] { "Logon", "Logon Trigger", "Starts the task when a user logs in." },
                new[] { startup.Label, startup.Title, startup.Description });
        }

        [Fact]
        public void ImpersonatorRefusesAUserWithoutDomain()
        {
            // A user name with no domain part must make the constructor throw a plain Exception
            // whose message names that user.
            var error = Assert.Throws<Exception>(() => new Impersonator("ann", "secret"));
            Assert.Equal("Could not log on as user ann.", error.Message);
        }
    }
}
