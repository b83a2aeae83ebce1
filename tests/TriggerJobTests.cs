/*
 * Runs each trigger kind once through Host.Play and checks its title, its description, the markup
 * written back, and the description of a binder replayed from that markup. The expected saved
 * markup shows what saving normalises: it reorders attributes and drops some given values, such as
 * Idle's MEASURE='minutes' and Performance's OPERATOR and TIMEPERIODUNIT. It also adds empty
 * credential attributes and empty EXCLUDE* lists, writes NAMESPACE, and expands window object sets
 * to a fixed property list. The assembly attribute runs tests one at a time, because several test
 * classes change the static Library.Installed.
 */
using System.Xml.Linq;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each trigger's job as the host runs it: markup in, description, construct, fresh binder,
    /// markup out.
    /// </summary>
    public class TriggerJobTests
    {
        /// <summary>
        /// Rows show some defaults through the descriptions: the file and SharePoint triggers fire
        /// on additions without ADDED attributes, the File trigger gains USERTYPE='nouser', and the
        /// WMI trigger gains NAMESPACE root\CIMV2. Window DELAY counts milliseconds, so 2500 prints
        /// as 0:00:02.5. Object sets are rewritten as ID, Name, Value, Class, X, Y, Type, with
        /// empty values for properties not given.
        /// </summary>
        [Theory]
        [InlineData("<AMFILETRIGGER FOLDER='/data/in' SUBFOLDERS='YES' MODIFIED='YES' FOLDERADDED='YES' INCLUDE='*.txt' EXCLUDE='~*' FILESIZE='2048' />",
            "File System Trigger",
            "Watches the folder /data/in and its subfolders. Fires when a file is added. Fires when a file is modified. Fires when a folder is added."
            + " Fires when a file grows past a size of 2048. Includes files matching *.txt. Excludes files matching ~*.",
            "<AMFILETRIGGER FOLDER='/data/in' SUBFOLDERS='YES' MODIFIED='YES' FOLDERADDED='YES' FILESIZE='2048' USERTYPE='nouser' INCLUDE='*.txt' EXCLUDE='~*' />")]
        [InlineData("<AMIDLETRIGGER DELAY='5' MEASURE='minutes' />",
            "Idle Trigger",
            "Fires when the computer has been idle for 0:05:00 (h:mm:ss).",
            "<AMIDLETRIGGER DELAY='5' />")]
        [InlineData("<AMKEYTRIGGER KEYS='Ctrl + Shift + K' PROCESS='notepad' FOREGROUND='YES' PASSTHROUGH='NO' />",
            "Key Trigger",
            "Fires when the hot key Ctrl + Shift + K is pressed while notepad is in the foreground.",
            "<AMKEYTRIGGER KEYS='Ctrl + Shift + K' PASSTHROUGH='NO' PROCESS='notepad' FOREGROUND='YES' />")]
        [InlineData("<AMPERFORMANCETRIGGER MACHINENAME='srv01' CATEGORYNAME='Memory' COUNTERNAME='Available MBytes' AMOUNT='500' OPERATOR='below' TIMEPERIOD='2' TIMEPERIODUNIT='minutes' />",
            "Performance Trigger",
            "Watches the counter 'Available MBytes' of Memory on computer srv01. Fires when it stays below 500 for 2 Minutes.",
            "<AMPERFORMANCETRIGGER MACHINENAME='srv01' CATEGORYNAME='Memory' COUNTERNAME='Available MBytes' AMOUNT='500' TIMEPERIOD='2' />")]
        [InlineData("<AMPROCESSTRIGGER ACTION='end' PROCESSNAME='backup.exe' STARTED='YES' TRIGGERONCE='YES' />",
            "Process Trigger",
            "Fires once when the process backup.exe ends. The process must already be running when the trigger is enabled.",
            "<AMPROCESSTRIGGER ACTION='end' PROCESSNAME='backup.exe' STARTED='YES' TRIGGERONCE='YES' />")]
        [InlineData("<AMDATABASETRIGGER SERVER='db1' DATABASE='sales' TABLE='orders' INSERT='NO' UPDATE='YES' DELETE='YES' />",
            "Database Trigger",
            "Watches the SQL server db1, database sales, table orders. Fires on deletes. Fires on updates.",
            "<AMDATABASETRIGGER SERVER='db1' USERNAME='' PASSWORD='' DATABASE='sales' TABLE='orders' INSERT='NO' DELETE='YES' UPDATE='YES' />")]
        [InlineData("<AMEVENTLOGTRIGGER LOGTYPE='System' EVENTSOURCE='Disk' EVENTTYPE='error' EVENTCATEGORY='All' DESCRIPTION='*bad block*' />",
            "Event Log Trigger",
            "Watches the System event log for events from source Disk of type Error in category All whose description matches *bad block*",
            "<AMEVENTLOGTRIGGER LOGTYPE='System' EVENTSOURCE='Disk' EVENTTYPE='error' EVENTCATEGORY='All' DESCRIPTION='*bad block*' />")]
        [InlineData("<AMSCHEDULETRIGGER TYPE='weekly' FREQUENCY='2' DAYS='monday,friday' NEXTLAUNCHDATE='%DateSerial(2027,01,04) + TimeSerial(09,00,00)%' POSSIBLE='YES' />",
            "Schedule Trigger",
            "Runs every 2 week(s) on Monday, Friday at 09:00. Next launch 04 January 2027 09:00.",
            "<AMSCHEDULETRIGGER TYPE='weekly' FREQUENCY='2' DAYS='monday,friday' NEXTLAUNCHDATE='%DateSerial(2027,01,04) + TimeSerial(09,00,00)%'"
            + " EXCLUDETYPES='' EXCLUDEDAYS='' EXCLUDEWEEKS='' EXCLUDEMONTHS='' EXCLUDEFREQUENCIES='' EXCLUDESCALARS='' EXCLUDEHOLIDAYS=''"
            + " EXCLUDESTARTTIMES='' EXCLUDEENDTIMES='' POSSIBLE='YES' />")]
        [InlineData("<AMSERVICETRIGGER ACTION='stop' SERVICENAME='Spooler' STARTED='YES' />",
            "Service Trigger",
            "Fires when the service Spooler stops. The service must be running when the trigger is enabled.",
            "<AMSERVICETRIGGER ACTION='stop' SERVICENAME='Spooler' STARTED='YES' />")]
        [InlineData("<AMSHAREPOINTTRIGGER SITEURL='http://sp.test/sites/team' SCOPE='list' LIST='Documents' ITEMUPDATED='YES' USERTYPE='agentdefault' />",
            "SharePoint Trigger",
            "Watches the list Documents on the site http://sp.test/sites/team. Fires when an item is added. Fires when an item is updated."
            + " Connects as the default user.",
            "<AMSHAREPOINTTRIGGER SITEURL='http://sp.test/sites/team' SCOPE='list' LIST='Documents' ITEMUPDATED='YES' USERTYPE='agentdefault' />")]
        [InlineData("<AMSNMPTRAPTRIGGER IPSTART='127.0.0.1' IPEND='127.0.0.20' COMMUNITY='public' GENERICTYPE='linkdown' />",
            "SNMP Trap Trigger",
            "Fires on SNMP traps from the addresses 127.0.0.1 to 127.0.0.20, community public, generic type LinkDown",
            "<AMSNMPTRAPTRIGGER IPSTART='127.0.0.1' IPEND='127.0.0.20' COMMUNITY='public' GENERICTYPE='linkdown' />")]
        [InlineData("<AMSTARTUPTRIGGER SERVICESTARTS='NO' USERS='ann;bob' />",
            "Logon Trigger",
            "Fires when one of these users logs in: ann, bob.",
            "<AMSTARTUPTRIGGER SERVICESTARTS='NO' USERS='ann;bob' />")]
        [InlineData("<AMWMITRIGGER WQLQUERY=\"SELECT * FROM __InstanceCreationEvent WITHIN 5 WHERE TargetInstance ISA 'Win32_Process'\" MACHINENAME='srv01' USERNAME='ops' INTERVALINSECONDS='5' />",
            "WMI Trigger",
            "Runs the query SELECT * FROM __InstanceCreationEvent WITHIN 5 WHERE TargetInstance ISA 'Win32_Process' on the computer srv01."
            + " Namespace root\\CIMV2. Connects as user ops.",
            "<AMWMITRIGGER MACHINENAME='srv01' USERNAME='ops' PASSWORD='' NAMESPACE='root\\CIMV2'"
            + " WQLQUERY=\"SELECT * FROM __InstanceCreationEvent WITHIN 5 WHERE TargetInstance ISA 'Win32_Process'\" INTERVALINSECONDS='5' />")]
        [InlineData("<AMWINDOWTRIGGER ACTION='focus' WINDOWTITLE='Untitled - Notepad' HOLDFOCUS='NO' DELAY='2500' CONTAINSOBJECT='YES' OBJECTPROPERTYSETS='Name=OK,Class=Button' />",
            "Window Trigger",
            "Fires when the window Untitled - Notepad is focused. The window need not keep the focus. Waits 0:00:02.5 (h:mm:ss) before firing."
            + " The window must hold the objects Name=OK, Class=Button.",
            "<AMWINDOWTRIGGER ACTION='focus' HOLDFOCUS='NO' DELAY='2500' WINDOWTITLE='Untitled - Notepad' CONTAINSOBJECT='YES'"
            + " OBJECTPROPERTYSETS='ID=,Name=OK,Value=,Class=Button,X=,Y=,Type=' />")]
        public void TriggerRunsThroughTheHost(string markup, string title, string description, string savedMarkup)
        {
            var host = Host.Play(markup);

            Assert.Equal(title, host.Trigger.Title);
            Assert.Equal(description, host.Description);
            // Both sides go through XElement serialisation, so quote style does not matter. The
            // comparison is by string, so attribute order and empty attributes do count here.
            Assert.Equal(XElement.Parse(savedMarkup).ToString(), host.Markup.ToString());
            // Describing a binder replayed from the saved markup must give the first description,
            // so saving keeps everything the description uses.
            Assert.Equal(description, host.Trigger.Describe(Host.Play(savedMarkup).Binder));
        }
    }
}
