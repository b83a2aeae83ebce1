/*
 * Defines the startup trigger, registered as "amstartuptrigger" with its construct and
 * StartupBinder. Its help topic and several display strings vary by host suite. Describe writes
 * one sentence chosen by the binder's startup type.
 */
using AutoMate.Resources.Triggers.Startup;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Utilities.v11;
using System;
using System.Drawing;
using System.Text;

namespace AutoMate.Triggers.Stock
{
  [TriggerAttribute( "amstartuptrigger", Construct = typeof( Constructs.v11.StartupTriggerConstruct ),
    Binder = typeof( AutoMate.Triggers.Stock.Binders.StartupBinder ), LicenseId = "C16FE826-253C-4905-85DE-F9CFC941B801" )]
  public class StartupTrigger : Trigger
  {
    #region Branding
    public override string VectorDrawingBrush
    {
      get
      {
        return R.VectorDrawingBrush;
      }
    }
    /// <summary>
    /// The label, title and description switch resource strings by host suite, so ObraNix and the
    /// other suite show different wording.
    /// </summary>
    public override string Label
    {
      get
      {
        return ( Library.Suite == HostSuite.ObraNix ? R.TriggerLabel : R.TriggerLabelBpa );
      }
    }
    public override string Title
    {
      get
      {
        return ( Library.Suite == HostSuite.ObraNix ? R.TriggerTitle : R.TriggerTitleBpa );
      }
    }
    public override string Description
    {
      get
      {
        return ( Library.Suite == HostSuite.ObraNix ? R.TriggerDescription1 : R.TriggerDescriptionBpa1 );
      }
    }

    public override Icon TriggerIcon16
    {
      get
      {
        return IconHelper.GetSize16( R.TriggerStartup );
      }
    }

    public override Icon TriggerIcon24
    {
      get
      {
        return IconHelper.GetSize24( R.TriggerStartup );
      }
    }

    public override Icon TriggerIcon32
    {
      get
      {
        return IconHelper.GetSize32( R.TriggerStartup );
      }
    }

    public override Icon TriggerIcon48
    {
      get
      {
        return IconHelper.GetSize48( R.TriggerStartup );
      }
    }

    public override Icon TriggerIcon64
    {
      get
      {
        return IconHelper.GetSize64( R.TriggerStartup );
      }
    }

    public override HelpTopics HelpTopic
    {
      get
      {
        // ObraNix gets the P4D startup topic; any other suite gets the plain one.
        return ( Library.Suite == HostSuite.ObraNix ? HelpTopics.HelpP4DTriggerStartup : HelpTopics.HelpTriggerStartup );
      }
    }
    #endregion

    #region Describe

    protected override void Describe( Triggers.IBinder binder, StringBuilder sb )
    {
      // The binder must be a StartupBinder, because the cast throws for any other type.
      var startupBinder = ( StartupBinder )binder;
      // Only three startup types are described; any other value leaves the builder unchanged.
      if( startupBinder.StartupType == StartupTriggerType.TaskServiceStartup )
      {
        sb.Append( R.AMCMSTARTUPTRIGGER_SERVICESTARTS_DESC );
      }
      else if( startupBinder.StartupType == StartupTriggerType.AnyUserLogin )
      {
        // A login by any user needs no names, so a fixed string is appended.
        sb.Append( R.AMCMSTARTUPTRIGGER_USERLOGSIN_NOUSER_DESC );
      }
      else if( startupBinder.StartupType == StartupTriggerType.SpecificUserLogin )
      {
        // The user list is joined with a comma and a space, so users "userA" and "userB" fill the
        // format as "userA, userB". An empty list puts an empty string in the placeholder.
        sb.AppendFormat( R.AMCMSTARTUPTRIGGER_USERLOGSIN_USERS_DESC_f, String.Join( ", ", startupBinder.UserList ) );
      }
    }
    #endregion
  }
}
