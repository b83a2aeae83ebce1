/*
 * Turns a service trigger's settings into readable text, and supplies the trigger's display
 * strings, icons and help topic from the service resource set. Describe casts the binder to
 * ServiceBinder and appends one sentence chosen by the watched service state. The wildcard name
 * "*" picks the nameless wording, and any other name is put into a format string. A note is then
 * added when MustBeRunning is set.
 */
using System;
using AutoMate.Constructs.v11;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Utilities.v11;

namespace AutoMate.Triggers.Stock
{
    /// <summary>
    /// The identifier "amservicetrigger" is tied to ServiceTriggerConstruct and ServiceBinder,
    /// which is why Describe can cast its binder to ServiceBinder.
    /// </summary>
    [Trigger("amservicetrigger",
        LicenseId = "4AE2951E-978C-46C0-B14E-52811C269080",
        Construct = typeof (ServiceTriggerConstruct),
        Binder = typeof (ServiceBinder))]    
    public class ServiceTrigger : Trigger
    {
        public override string VectorDrawingBrush
        {
            get { return Resources.Triggers.Service.R.VectorDrawingBrush; }
        }

        public override string Label
        {
            get
            {
                return Resources.Triggers.Service.R.TriggerLabel;
            }
        }

        public override string Title
        {
            get
            {
                return Resources.Triggers.Service.R.TriggerTitle;
            }
        }

        public override string Description
        {
            get
            {
                return Resources.Triggers.Service.R.TriggerDescription1;
            }
        }

        /// <summary>
        /// Every icon size comes from the single TriggerService resource, with IconHelper picking
        /// the 16, 24, 32, 48 or 64 pixel version.
        /// </summary>
        public override System.Drawing.Icon TriggerIcon16
        {
            get
            {
                return IconHelper.GetSize16(Resources.Triggers.Service.R.TriggerService);
            }
        }

        public override System.Drawing.Icon TriggerIcon24
        {
            get
            {
                return IconHelper.GetSize24(Resources.Triggers.Service.R.TriggerService);
            }
        }

        public override System.Drawing.Icon TriggerIcon32
        {
            get
            {
                return IconHelper.GetSize32(Resources.Triggers.Service.R.TriggerService);
            }
        }

        public override System.Drawing.Icon TriggerIcon48
        {
            get
            {
                return IconHelper.GetSize48(Resources.Triggers.Service.R.TriggerService);
            }
        }

        public override System.Drawing.Icon TriggerIcon64
        {
            get
            {
                return IconHelper.GetSize64(Resources.Triggers.Service.R.TriggerService);
            }
        }

        /// <summary>
        /// SimpleOla hosts get their own help topic, and every other suite gets the AMP overview
        /// topic.
        /// </summary>
        public override HelpTopics HelpTopic
        {
            get { return Library.Suite == HostSuite.SimpleOla ? HelpTopics.SimpleOla_Trigger_Service : HelpTopics.AMP_Overview_Trigger_Service; }
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other binder type. Seven states each have a
        /// sentence, and a state not listed appends nothing before the running check.
        /// </summary>
        protected override void Describe(IBinder binder, System.Text.StringBuilder sb)
        {
            var serviceBinder = (ServiceBinder)binder;

            if (serviceBinder.Action == ServiceState.Started)
            {
                // String.Equals compares ordinally, so only the exact string "*" counts as "any
                // service". A value such as "*svc" is shown as a literal name, and a null
                // ServiceName goes to the named format.
                if (String.Equals(serviceBinder.ServiceName, "*"))
                {
                    sb.Append(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_STARTNONAME_DESC);
                }
                else
                {
                    sb.AppendFormat(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_STARTNAME_DESC_f, serviceBinder.ServiceName);
                }
            }
            else if (serviceBinder.Action == ServiceState.Stopped)
            {
                if (String.Equals(serviceBinder.ServiceName, "*"))
                {
                    sb.Append(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_STOPNONAME_DESC);
                }
                else
                {
                    sb.AppendFormat(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_STOPNAME_DESC_f, serviceBinder.ServiceName);
                }
            }
            else if (serviceBinder.Action == ServiceState.Resumed)
            {
                if (String.Equals(serviceBinder.ServiceName, "*"))
                {
                    sb.Append(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_RESUMENONAME_DESC);
                }
                else
                {
                    sb.AppendFormat(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_RESUMENAME_DESC_f, serviceBinder.ServiceName);
                }
            }
            else if (serviceBinder.Action == ServiceState.Paused)
            {
                if (String.Equals(serviceBinder.ServiceName, "*"))
                {
                    sb.Append(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_PAUSENONAME_DESC);
                }
                else
                {
                    sb.AppendFormat(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_PAUSENAME_DESC_f, serviceBinder.ServiceName);
                }
            }
            else if (serviceBinder.Action == ServiceState.Hung)
            {
                if (String.Equals(serviceBinder.ServiceName, "*"))
                {
                    sb.Append(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_HUNGNONAME_DESC);
                }
                else
                {
                    sb.AppendFormat(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_HUNGNAME_DESC_f, serviceBinder.ServiceName);
                }
            }
            else if (serviceBinder.Action == ServiceState.Installed)
            {
                if (String.Equals(serviceBinder.ServiceName, "*"))
                {
                    sb.Append(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_INSTALLEDNONAME_DESC);
                }
                else
                {
                    sb.AppendFormat(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_INSTALLEDNAME_DESC_f, serviceBinder.ServiceName);
                }
            }
            else if (serviceBinder.Action == ServiceState.Removed)
            {
                if (String.Equals(serviceBinder.ServiceName, "*"))
                {
                    sb.Append(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_REMOVEDNONAME_DESC);
                }
                else
                {
                    sb.AppendFormat(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_REMOVEDNAME_DESC_f, serviceBinder.ServiceName);
                }
            }

            // This note is checked after the state chain, so it is added whichever state matched,
            // and even when no state sentence was written.
            if (serviceBinder.MustBeRunning)
                sb.Append(Resources.Triggers.Service.R.AMCMSERVICETRIGGER_ALREADYSTARTED_DESC);
        }
    }
}
