using AutoMate.Utilities.v11;

namespace AutoMate.Triggers.Stock
{
    /// <summary>AutoMate WMI Trigger.</summary>
    [TriggerAttribute("amwmitrigger", Construct = typeof(AutoMate.Constructs.v11.WMITriggerConstruct), Binder = typeof(Binders.WMIBinder), LicenseId = "AB26409E-C9C5-44F6-9B90-DB7CA41B02DE")]
    public class WMITrigger : AutoMate.Triggers.Trigger
    {
        /// <summary>Gets the trigger vector drawing brush.</summary>
        /// <value>The trigger vector drawing brush.</value>
        public override string VectorDrawingBrush { get { return AutoMate.Resources.Triggers.WMI.R.VectorDrawingBrush; } }
        /// <summary>Gets the trigger label.</summary>
        /// <value>The trigger label.</value>
        public override string Label { get { return AutoMate.Resources.Triggers.WMI.R.TriggerLabel; } }
        /// <summary>Gets the trigger title.</summary>
        /// <value>The trigger title.</value>
        public override string Title { get { return AutoMate.Resources.Triggers.WMI.R.TriggerTitle; } }
        /// <summary>Gets the trigger description.</summary>
        /// <value>The trigger description.</value>
        public override string Description { get { return AutoMate.Resources.Triggers.WMI.R.TriggerDescription1; } }
        /// <summary>Gets the trigger icon16.</summary>
        /// <value>The trigger icon16.</value>
        public override System.Drawing.Icon TriggerIcon16 { get { return IconHelper.GetSize16(AutoMate.Resources.Triggers.WMI.R.TriggerWMI); } }
        /// <summary>Gets the trigger icon24.</summary>
        /// <value>The trigger icon24.</value>
        public override System.Drawing.Icon TriggerIcon24 { get { return IconHelper.GetSize24(AutoMate.Resources.Triggers.WMI.R.TriggerWMI); } }
        /// <summary>Gets the trigger icon32.</summary>
        /// <value>The trigger icon32.</value>
        public override System.Drawing.Icon TriggerIcon32 { get { return IconHelper.GetSize32(AutoMate.Resources.Triggers.WMI.R.TriggerWMI); } }
        /// <summary>Gets the trigger icon48.</summary>
        /// <value>The trigger icon48.</value>
        public override System.Drawing.Icon TriggerIcon48 { get { return IconHelper.GetSize48(AutoMate.Resources.Triggers.WMI.R.TriggerWMI); } }
        /// <summary>Gets the trigger icon64.</summary>
        /// <value>The trigger icon64.</value>
        public override System.Drawing.Icon TriggerIcon64 { get { return IconHelper.GetSize64(AutoMate.Resources.Triggers.WMI.R.TriggerWMI); } }

        /// <summary>Gets the help topic.</summary>
        /// <value>The help topic.</value>
        public override AutoMate.Utilities.v11.HelpTopics HelpTopic
        {
            // Only the Windows suite selects the Windows help topic; any other suite value falls
            // back to the Linux topic.
            get
            {
                if (this.Library.Suite == HostSuite.Windows) return HelpTopics.TriggerWMIWindows;
                else return HelpTopics.TriggerWMILinux;
            }
        }

        /// <summary>Describes the specified Binder.</summary>
        /// <param name="binder">The Binder.</param>
        /// <param name="sb">The string builder.</param>
        protected override void Describe(IBinder binder, System.Text.StringBuilder sb)
        {
            // The cast throws InvalidCastException if a binder of another type is passed, so this
            // trigger must only ever be described with a WMIBinder.
            Binders.WMIBinder wmiBinder = (Binders.WMIBinder)binder;

            // A machine name switches to the remote summary, which formats both the query and the
            // machine; an empty or null machine means the local summary with the query alone.
            if (!string.IsNullOrEmpty(wmiBinder.Machine)) sb.AppendFormat(AutoMate.Resources.Triggers.WMI.R.TriggerSDWMIRemote, wmiBinder.Query, wmiBinder.Machine);
            else sb.AppendFormat(AutoMate.Resources.Triggers.WMI.R.TriggerSDWMILocal, wmiBinder.Query);

            // The namespace line is always appended after the local or remote line, so the summary
            // order is query, namespace, then username.
            sb.AppendFormat(AutoMate.Resources.Triggers.WMI.R.TriggerSDWMINamespace, wmiBinder.Namespace);
            // The username is appended only when set, so an empty username leaves no credential
            // line in the summary.
            if (!string.IsNullOrEmpty(wmiBinder.Username)) sb.AppendFormat(AutoMate.Resources.Triggers.WMI.R.TriggerSDWMIUsername, wmiBinder.Username);
        }
    }
}
