/*
 * Tests single rules under the triggers: window object notations, filters and states, SNMP
 * credentials and community, startup behaviour per suite, when user credentials are written, old
 * performance keys and defaults, and wording choices. Binders are loaded directly from markup or
 * constructs through the Binders helpers, as well as through Host.Play. One test changes
 * Library.Installed, and Dispose sets it back to HostSuite.Enterprise after each test.
 */
using System;
using System.Linq;
using AutoMate.Accessibility.Bindings;
using AutoMate.Constructs.v11;
using AutoMate.Triggers;
using AutoMate.Triggers.Stock;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Utilities.v11;
using Example;
using Xunit;
using static Tests.Binders;

namespace Tests
{
    /// <summary>
    /// The rules under the triggers' jobs, one group a rule.
    /// </summary>
    public class TriggerRuleTests : IDisposable
    {
        public void Dispose()
        {
            Library.Installed = HostSuite.Enterprise;
        }

        /// <summary>
        /// Flattens the object sets: sets are separated by ";" and properties by ",". Each property
        /// prints as Name=Value followed by + when enabled and - when disabled.
        /// </summary>
        private static string Sets(WindowBinder binder)
        {
            return string.Join(";", binder.ObjectBindings.Select(set =>
                string.Join(",", set.ObjectProperties.Select(p => p.Name + "=" + p.Value + (p.IsEnabled ? "+" : "-")))));
        }

        [Fact]
        public void WindowObjectsInBothNotationsReachTheConstruct()
        {
            // Old notation: parallel lists with a CHECK flag and a value per object, one column
            // per object.
            var old = Loaded<WindowBinder>("<AMWINDOWTRIGGER CONTAINSOBJECT='YES' CHECKOBJECTNAME='YES,NO' OBJECTNAME='OK,Cancel'"
                + " CHECKOBJECTCLASS='YES,YES' OBJECTCLASS='Button,Button' />");
            // A 'NO' check gives a disabled property with an empty value.
            Assert.Equal("Name=OK+,Class=Button+;Name=-,Class=Button+", Sets(old));

            // New notation: ";" separates sets, "," separates properties, ",," and ";;" stand for
            // a literal comma and semicolon, and an empty value disables a property. Here the
            // first set gets Name "a,b;c=d" and an empty Class, and the second set gets Value x.
            var binder = Loaded<WindowBinder>("<AMWINDOWTRIGGER CONTAINSOBJECT='YES' OBJECTPROPERTYSETS='Name=a,,b;;c=d,Class=;Value=x' />");
            Assert.Equal("Name=a,b;c=d+,Class=-;Value=x+", Sets(binder));
            // Saving and reloading must keep the same sets, so the escapes survive a round trip.
            Assert.Equal(Sets(binder), Sets(Loaded<WindowBinder>(Saved(binder).ToString())));

            // With the second set's filtering turned off, only the first set reaches the
            // construct. It arrives as one WindowControl whose Name is unescaped, with CheckName
            // True, CheckClass False and an empty Class.
            binder.ObjectBindings[1].IsFilteringEnabled = false;
            var construct = new WindowTriggerConstruct();
            binder.Save(construct);
            var control = construct.WindowControl.Single();
            Assert.Equal("a,b;c=d|True|False|", control.Name + "|" + control.CheckName + "|" + control.CheckClass + "|" + control.Class);
        }

        [Fact]
        public void WindowFiltersFollowTheirValues()
        {
            // A title of '*' and a handle of '0' count as no filter, so only the class filters and
            // only WINDOWCLASS is saved.
            var binder = Loaded<WindowBinder>("<AMWINDOWTRIGGER WINDOWTITLE='*' WINDOWCLASS='Notepad' WINDOWHANDLE='0' />");
            var window = binder.WindowBinding;
            Assert.Equal(new[] { false, true, false }, new[] { window.IsFilteredByWindowTitle, window.IsFilteredByWindowClass, window.IsFilteredByWindowHandle });
            Assert.Equal("<TRIGGER WINDOWCLASS=\"Notepad\" />", Saved(binder).ToString());

            // The binder holds the title with the entities decoded. The construct's Title is
            // entity-encoded again, with &quot; for the quotes, and loading the construct decodes
            // it back.
            var titled = Loaded<WindowBinder>("<AMWINDOWTRIGGER WINDOWTITLE='Report &lt;draft&gt; &amp; \"notes\"' WINDOWHANDLE='42' />");
            var construct = new WindowTriggerConstruct();
            titled.Save(construct);
            Assert.Equal("Report &lt;draft&gt; &amp; &quot;notes&quot;|42", construct.Title + "|" + construct.Handle);
            Assert.Equal("Report <draft> & \"notes\"", Loaded<WindowBinder>(construct).WindowBinding.WindowTitle);
        }

        /// <summary>
        /// Without a title the wording says "any window", and TRIGGERONCE adds "once".
        /// </summary>
        [Theory]
        [InlineData("ACTION='open' WINDOWTITLE='X'", "Fires when the window X opens.")]
        [InlineData("ACTION='open' TRIGGERONCE='YES'", "Fires once when any window opens.")]
        [InlineData("ACTION='close' TRIGGERONCE='YES' WINDOWTITLE='X'", "Fires once when the window X closes.")]
        [InlineData("ACTION='close'", "Fires when any window closes.")]
        public void WindowStatesPickTheirDescriptions(string settings, string description)
        {
            Assert.Equal(description, Host.Play("<AMWINDOWTRIGGER " + settings + " />").Description);
        }

        [Fact]
        public void SnmpCredentialsAndFiltersRoundTrip()
        {
            // One credential per user across parallel lists. Passwords are stored encrypted, and
            // the second privacy password is an empty slot.
            var markup = "<AMSNMPTRAPTRIGGER USERNAMES='ann,bob' AUTHENTICATIONALGORITHM='hmac-sha,md5' ENCRYPTIONALGORITHMS='aes256,none'"
                + " PASSWORDS='" + GenericBinder.Encrypt("auth-one") + "," + GenericBinder.Encrypt("auth-two") + "'"
                + " PRIVACYPASSWORDS='" + GenericBinder.Encrypt("priv-one") + ",' />";
            Func<SNMPBinder, string> credentials = b => string.Join(";", b.CredentialBindings.Select(c =>
                string.Join(",", c.User, c.AuthenticationPassword, c.AuthenticationAlgorithm, c.PrivacyPassword, c.EncryptionAlgorithm)));
            // Algorithm words map to names (hmac-sha to SHA, none to NoEncryption), and the binder
            // holds the passwords decrypted.
            var expected = "ann,auth-one,SHA,priv-one,AES256;bob,auth-two,MD5,,NoEncryption";

            // The played binder, a fresh binder and one loaded from the saved markup must all read
            // the same credentials.
            var host = Host.Play(markup);
            Assert.Equal(expected, credentials((SNMPBinder)host.Binder));
            Assert.Equal(expected, credentials((SNMPBinder)host.FreshBinder));
            Assert.Equal(expected, credentials(Loaded<SNMPBinder>(host.Markup.ToString())));
            // The construct keeps authentication passwords encrypted, and an empty privacy
            // password stays empty.
            var stored = ((SNMPTriggerConstruct)host.Construct).Credentials.Cast<SNMPCredential>().ToArray();
            Assert.Equal(new[] { "auth-one", "auth-two" }, stored.Select(c => GenericBinder.Decrypt(c.AuthenticationPassword)));
            Assert.Equal("", stored[1].PrivacyPassword);
            Assert.DoesNotContain("auth-", host.Markup.ToString());
            // Only the five credential attributes are written, in this exact order.
            Assert.Equal(new[] { "USERNAMES", "PASSWORDS", "PRIVACYPASSWORDS", "ENCRYPTIONALGORITHMS", "AUTHENTICATIONALGORITHM" },
                host.Markup.Element.Attributes().Select(a => a.Name.LocalName));
            Assert.Equal("Fires on SNMP traps from any host, generic type AnyType", host.Description);
            // A single user with empty passwords loads with the same defaults.
            var single = Host.Play("<AMSNMPTRAPTRIGGER USERNAMES='ann' PASSWORDS='' PRIVACYPASSWORDS='' ENCRYPTIONALGORITHMS='none' AUTHENTICATIONALGORITHM='md5' />");
            Assert.Equal("ann,,MD5,,NoEncryption", credentials(Loaded<SNMPBinder>(single.Markup.ToString())));

            // Builds a binder whose community is switched to AnyCommunity after loading markup
            // that named one.
            Func<SNMPBinder> anyCommunity = () =>
            {
                var typed = Loaded<SNMPBinder>("<AMSNMPTRAPTRIGGER COMMUNITY='public' />");
                typed.SNMPCommunity = SNMPCommunity.AnyCommunity;
                return typed;
            };
            var construct = new SNMPTriggerConstruct();
            anyCommunity().Save(construct);
            // AnyCommunity is stored as SNMPBinder.Default_Filter in the construct and left out of
            // the markup.
            Assert.Equal(SNMPBinder.Default_Filter, construct.Community);
            Assert.Null(Saved(anyCommunity()).Element.Attribute("COMMUNITY"));

            // An empty IPEND reads as any host, and the enterprise-specific type shows and keeps
            // SPECIFICTYPE.
            var specific = Host.Play("<AMSNMPTRAPTRIGGER IPSTART='10.0.0.1' IPEND='' GENERICTYPE='enterprisespecific' SPECIFICTYPE='7' />");
            Assert.Equal("Fires on SNMP traps from any host, specific type 7", specific.Description);
            Assert.Equal("7", specific.Markup.Element.Attribute("SPECIFICTYPE").Value);
            // Other generic types drop SPECIFICTYPE when saving.
            Assert.Null(Host.Play("<AMSNMPTRAPTRIGGER GENERICTYPE='linkup' SPECIFICTYPE='7' />").Markup.Element.Attribute("SPECIFICTYPE"));
        }

        [Fact]
        public void StartupServiceStartsOnlyInTheTaskServiceSuite()
        {
            // Under TaskService, empty startup markup means the service start, and saving writes
            // no attribute.
            Library.Installed = HostSuite.TaskService;
            var service = Host.Play("<AMSTARTUPTRIGGER />");
            Assert.Equal("Fires when the task service starts.", service.Description);
            Assert.Equal("<AMSTARTUPTRIGGER />", service.Markup.ToString());

            // Under Enterprise the same markup means any user login. Loading a construct with
            // ServiceStarts set turns it into AnyUserLogin and clears ServiceStarts on that
            // construct.
            Library.Installed = HostSuite.Enterprise;
            Assert.Equal("Fires when any user logs in.", Host.Play("<AMSTARTUPTRIGGER />").Description);
            var construct = new StartupTriggerConstruct { ServiceStarts = true };
            Assert.Equal(StartupTriggerType.AnyUserLogin, Loaded<StartupBinder>(construct).StartupType);
            Assert.False(construct.ServiceStarts);
        }

        [Fact]
        public void CredentialsAreWrittenOnlyForASpecifiedUser()
        {
            // A specified user keeps the domain in the description. The fresh binder holds the
            // password decrypted and the markup holds it encrypted.
            var file = Host.Play("<AMFILETRIGGER FOLDER='/d' USERTYPE='specified' USERNAME='ann' DOMAIN='corp' PASSWORD='"
                + GenericBinder.Encrypt("s3cret") + "' />");
            Assert.EndsWith(" Watches as user ann of domain corp.", file.Description);
            Assert.Equal("s3cret", ((FileBinder)file.FreshBinder).Password);
            Assert.Equal("s3cret", GenericBinder.Decrypt(file.Markup.Element.Attribute("PASSWORD").Value));
            // Without DOMAIN the sentence stops at the user name.
            Assert.EndsWith(" Watches as user ann.", Host.Play("<AMFILETRIGGER USERTYPE='specified' USERNAME='ann' />").Description);

            // For the default user, USERNAME and DOMAIN are dropped from the saved markup.
            var agent = Host.Play("<AMFILETRIGGER FOLDER='/d' USERTYPE='agentdefault' USERNAME='ann' DOMAIN='corp' />");
            Assert.EndsWith(" Watches as the default user.", agent.Description);
            Assert.Equal("<AMFILETRIGGER FOLDER=\"/d\" USERTYPE=\"agentdefault\" />", agent.Markup.ToString());

            // A USERNAME without USERTYPE saves as USERTYPE='specified' with empty PASSWORD and
            // DOMAIN. LIST is not written unless SCOPE='list'.
            var web = Host.Play("<AMSHAREPOINTTRIGGER SITEURL='http://sp.test' USERNAME='ann' LIST='Docs' LISTADDED='YES' GROUPADDED='YES' />");
            Assert.EndsWith(" Connects as user ann.", web.Description);
            Assert.Equal("<AMSHAREPOINTTRIGGER SITEURL=\"http://sp.test\" LISTADDED=\"YES\" GROUPADDED=\"YES\" USERTYPE=\"specified\" USERNAME=\"ann\" PASSWORD=\"\" DOMAIN=\"\" />",
                web.Markup.ToString());
            // Under list scope with the default user, the user and LISTADDED are not written.
            var list = Host.Play("<AMSHAREPOINTTRIGGER SITEURL='http://sp.test' SCOPE='list' LIST='Docs' LISTADDED='YES' USERTYPE='agentdefault' USERNAME='ann' />");
            Assert.Equal("<AMSHAREPOINTTRIGGER SITEURL=\"http://sp.test\" SCOPE=\"list\" LIST=\"Docs\" USERTYPE=\"agentdefault\" />", list.Markup.ToString());
            Assert.Equal("<AMSHAREPOINTTRIGGER SITEURL=\"http://sp.test\" USERTYPE=\"nouser\" />",
                Host.Play("<AMSHAREPOINTTRIGGER SITEURL='http://sp.test' USERTYPE='nouser' />").Markup.ToString());
        }

        [Fact]
        public void PerformanceOldKeysInstancesAndDefaultThreshold()
        {
            // The old keys OBJECT, COUNTER and INSTANCE win over the new names and are saved under
            // the new names. The default of below 10 for 3 minutes is described but not written.
            var old = Host.Play("<AMPERFORMANCETRIGGER CATEGORYNAME='Memory' OBJECT='Processor' COUNTERNAME='x' COUNTER='% Idle Time' INSTANCENAME='a' INSTANCE='_Total' />");
            Assert.Equal("Watches the counter '% Idle Time' of Processor, instance _Total. Fires when it stays below 10 for 3 Minutes.", old.Description);
            Assert.Equal("<AMPERFORMANCETRIGGER CATEGORYNAME=\"Processor\" INSTANCENAME=\"_Total\" COUNTERNAME=\"% Idle Time\" />", old.Markup.ToString());
            // Above 10 for 3 seconds, with no counter given, yields only the watch sentence on the
            // '% Processor Time' counter.
            Assert.Equal("Watches the counter '% Processor Time' of Processor.",
                Host.Play("<AMPERFORMANCETRIGGER OPERATOR='above' AMOUNT='10' TIMEPERIOD='3' TIMEPERIODUNIT='seconds' />").Description);
            // MEASURE is read as the time unit when TIMEPERIODUNIT is absent.
            Assert.EndsWith(" for 30 Seconds.", Host.Play("<AMPERFORMANCETRIGGER TIMEPERIOD='30' MEASURE='seconds' />").Description);
        }

        /// <summary>
        /// Rows show wording defaults: a process name without ACTION means stops responding, with
        /// no "once". An Oracle source omits the database, and an empty idle trigger waits one
        /// minute.
        /// </summary>
        [Theory]
        [InlineData("<AMKEYTRIGGER KEYTYPE='autokey' KEYS='btw' ERASETEXT='NO' />", "Fires when the text btw is typed in any program. The typed text is not erased.")]
        [InlineData("<AMPROCESSTRIGGER ACTION='start' PROCESSNAME='*' />", "Fires when any process starts.")]
        [InlineData("<AMPROCESSTRIGGER ACTION='end' TRIGGERONCE='YES' />", "Fires once when any process ends.")]
        [InlineData("<AMPROCESSTRIGGER PROCESSNAME='app.exe' TRIGGERONCE='YES' />", "Fires when the process app.exe stops responding.")]
        [InlineData("<AMSERVICETRIGGER ACTION='start' SERVICENAME='*' />", "Fires when any service starts.")]
        [InlineData("<AMDATABASETRIGGER TYPE='oracle' SERVER='ora1' DATABASE='x' WINDOWSAUTH='YES' NOTIFICATIONPORT='1521' TABLE='t' />",
            "Watches the Oracle server ora1, table t. Fires on inserts.")]
        [InlineData("<AMEVENTLOGTRIGGER EVENTSOURCE='ALL' EVENTTYPE='error' />", "Watches the Application event log whose description matches *")]
        [InlineData("<AMWMITRIGGER WQLQUERY='SELECT 1' />", "Runs the query SELECT 1 on this computer. Namespace root\\CIMV2.")]
        [InlineData("<AMIDLETRIGGER />", "Fires when the computer has been idle for 0:01:00 (h:mm:ss).")]
        public void OtherTriggersPickTheirWording(string markup, string description)
        {
            var host = Host.Play(markup);
            Assert.Equal(description, host.Description);
            // Replaying the saved markup must describe the same way, so saving keeps what the
            // wording uses.
            Assert.Equal(description, host.Trigger.Describe(Host.Play(host.Markup.ToString()).Binder));
        }

        [Fact]
        public void OtherTriggersKeepTheirStoredRules()
        {
            // An empty PROCESS still leaves IsProcessRequired true.
            Assert.True(Loaded<KeyEventBinder>("<AMKEYTRIGGER PROCESS='' />").IsProcessRequired);
            var anyProcess = Host.Play("<AMPROCESSTRIGGER ACTION='start' PROCESSNAME='*' />");
            Assert.Equal("*|<AMPROCESSTRIGGER ACTION=\"start\" PROCESSNAME=\"*\" />",
                ((ProcessTriggerConstruct)anyProcess.Construct).ProcessName + "|" + anyProcess.Markup);
            // The Oracle save drops DATABASE and WINDOWSAUTH and adds empty USERNAME and PASSWORD.
            Assert.Equal("<AMDATABASETRIGGER TYPE=\"oracle\" SERVER=\"ora1\" USERNAME=\"\" PASSWORD=\"\" NOTIFICATIONPORT=\"1521\" TABLE=\"t\" />",
                Host.Play("<AMDATABASETRIGGER TYPE='oracle' SERVER='ora1' DATABASE='x' WINDOWSAUTH='YES' NOTIFICATIONPORT='1521' TABLE='t' />").Markup.ToString());

            // A blank log type, an empty source and a null category all load as their defaults,
            // Application, All and All.
            var log = Loaded<EventLogBinder>(new EventLogTriggerConstruct { LogType = " ", EventSource = "", EventCategory = null });
            Assert.Equal("Application|All|All", log.Log + "|" + log.Source + "|" + log.Category);

            var wmi = Host.Play("<AMWMITRIGGER WQLQUERY='SELECT 1' USERNAME='ops' PASSWORD='" + GenericBinder.Encrypt("pw") + "' />");
            // The construct holds the WMI password encrypted, and a fresh binder gets it back
            // decrypted.
            var stored = ((WMITriggerConstruct)wmi.Construct).Password;
            Assert.NotEqual("pw", stored);
            Assert.Equal("pw", GenericBinder.Decrypt(stored));
            Assert.Equal("pw", ((WMIBinder)wmi.FreshBinder).Password);

            Assert.Equal(TimeSpan.FromMinutes(1), Loaded<IdleBinder>("<AMIDLETRIGGER />").Delay);
        }
    }
}
