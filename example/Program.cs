/*
 * Runs one trigger from end to end, starting from a markup string given on the command line. Main
 * sets the installed suite. Play then parses the markup and picks the trigger type whose
 * TriggerAttribute name matches the root element. It creates the trigger, a binder and a construct
 * from the types that attribute names. The markup is loaded into the binder, described, saved to
 * the construct, reloaded into a second binder and saved to a new element, so the printed markup
 * shows only what survives the trip through the construct.
 */
using System;
using System.Linq;
using AutoMate.Constructs.v11;
using AutoMate.Triggers;
using AutoMate.Utilities.v11;

namespace Example
{
    /// <summary>
    /// Plays the host's part for one trigger: finds it by its markup's element name, loads the
    /// markup into its binder, describes it, stores it in a construct, loads a fresh binder from
    /// that construct and writes it back as markup.
    /// </summary>
    public class Host
    {
        public Trigger Trigger { get; private set; }
        public IBinder Binder { get; private set; }
        public string Description { get; private set; }
        public TriggerConstruct Construct { get; private set; }
        /// <summary>
        /// Filled only from Construct, never from the input markup, so its contents show what the
        /// construct keeps.
        /// </summary>
        public IBinder FreshBinder { get; private set; }
        public AmlElement Markup { get; private set; }

        public static Host Play(string markup)
        {
            var input = AmlElement.Parse(markup);
            // Single throws unless exactly one type in the trigger assembly has a TriggerAttribute
            // whose Name equals the root's local name, ignoring case. For example, <AMFILETRIGGER
            // .../> would match a Name of AmFileTrigger.
            var type = typeof(Trigger).Assembly.GetTypes().Single(t =>
            {
                var a = (TriggerAttribute)Attribute.GetCustomAttribute(t, typeof(TriggerAttribute));
                return a != null && string.Equals(a.Name, input.Element.Name.LocalName, StringComparison.OrdinalIgnoreCase);
            });
            // Read again here because the attribute found inside the lambda is not kept.
            var attribute = (TriggerAttribute)Attribute.GetCustomAttribute(type, typeof(TriggerAttribute));
            var host = new Host { Trigger = (Trigger)Activator.CreateInstance(type) };

            host.Binder = (IBinder)Activator.CreateInstance(attribute.Binder);
            host.Binder.Load(input);
            host.Description = host.Trigger.Describe(host.Binder);

            host.Construct = (TriggerConstruct)Activator.CreateInstance(attribute.Construct);
            host.Binder.Save(host.Construct);
            host.FreshBinder = (IBinder)Activator.CreateInstance(attribute.Binder);
            host.FreshBinder.Load(host.Construct);

            // Only the element name is taken from the input, so any attribute that
            // FreshBinder.Save does not write is missing from the output.
            host.Markup = new AmlElement(new System.Xml.Linq.XElement(input.Element.Name));
            host.FreshBinder.Save(host.Markup);
            return host;
        }

        public static int Main(string[] args)
        {
            // Accepts either the markup alone, or --suite, a suite name and the markup. Any other
            // argument shape prints usage and returns 2.
            if (args.Length != 1 && !(args.Length == 3 && args[0] == "--suite"))
            {
                Console.Error.WriteLine("usage: Example.exe [--suite NAME] '<AMFILETRIGGER FOLDER=\"/data/in\" />'");
                return 2;
            }
            // Enum.Parse ignores case and throws ArgumentException for a name that HostSuite
            // lacks. Without --suite the suite is Enterprise.
            Library.Installed = args.Length == 3 ? (HostSuite)Enum.Parse(typeof(HostSuite), args[1], true) : HostSuite.Enterprise;

            var host = Play(args[args.Length - 1]);
            Console.WriteLine(host.Trigger.Title);
            Console.WriteLine(host.Description);
            Console.WriteLine(host.Markup);
            return 0;
        }
    }
}
