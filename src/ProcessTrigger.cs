/*
 * Defines the process trigger, registered as "amprocesstrigger" with its construct and
 * ProcessBinder, and takes its branding from the process resource set. Describe reads the binder's
 * action, process name, trigger-once flag and started flag. It picks one resource string for each
 * combination and fills in the process name wherever the chosen string is a format.
 */
using AutoMate.Resources.Triggers.Process;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Utilities.v11;
using System;
using System.Drawing;
using System.Text;

namespace AutoMate.Triggers.Stock
{
  [TriggerAttribute( "amprocesstrigger", Construct = typeof( Constructs.v11.ProcessTriggerConstruct ),
    Binder = typeof( AutoMate.Triggers.Stock.Binders.ProcessBinder ), LicenseId = "C34DA2C3-8751-40E1-9E3D-7BC1BD362C30" )]
  public class ProcessTrigger : Trigger
  {
    #region Branding
    public override string VectorDrawingBrush
    {
      get
      {
        return R.VectorDrawingBrush;
      }
    }
    public override string Label
    {
      get
      {
        return R.TriggerLabel;
      }
    }
    public override string Title
    {
      get
      {
        return R.TriggerTitle;
      }
    }
    public override string Description
    {
      get
      {
        return R.TriggerDescription1;
      }
    }

    public override Icon TriggerIcon16
    {
      get
      {
        return IconHelper.GetSize16( R.TriggerProcess );
      }
    }

    public override Icon TriggerIcon24
    {
      get
      {
        return IconHelper.GetSize24( R.TriggerProcess );
      }
    }

    public override Icon TriggerIcon32
    {
      get
      {
        return IconHelper.GetSize32( R.TriggerProcess );
      }
    }

    public override Icon TriggerIcon48
    {
      get
      {
        return IconHelper.GetSize48( R.TriggerProcess );
      }
    }

    public override Icon TriggerIcon64
    {
      get
      {
        return IconHelper.GetSize64( R.TriggerProcess );
      }
    }

    public override HelpTopics HelpTopic
    {
      get
      {
        // ObraNix gets the P4D help topic; other suites get the plain process topic.
        return ( Library.Suite == HostSuite.ObraNix ? HelpTopics.HelpP4DTriggerProcess : HelpTopics.HelpTriggerProcess );
      }
    }
    #endregion

    #region Describe

    protected override void Describe( Triggers.IBinder binder, StringBuilder sb )
    {
      // Unlike IdleTrigger, this writes no base description first, so the text starts with the
      // action wording.
      var processBinder = ( ProcessBinder )binder;
      if( processBinder.Action == ProcessState.Started )
      {
        // An empty name and the literal "*" are treated the same way, as any process, so both use
        // the no-name wording.
        if( string.IsNullOrEmpty( processBinder.ProcessName ) || string.Equals( processBinder.ProcessName, "*" ) )
        {
          if( processBinder.TriggerOnce )
            sb.Append( R.AMCMPROCESSTRIGGER_STARTONCENONAME_DESC );
          else
            sb.Append( R.AMCMPROCESSTRIGGER_STARTNONAME_DESC );
        }
        else
        {
          // TriggerOnce picks the once variant. For example, Started with the name "notepad.exe"
          // and TriggerOnce false appends the STARTNAME format with that name.
          if( processBinder.TriggerOnce )
            sb.AppendFormat( R.AMCMPROCESSTRIGGER_STARTONCENAME_DESC_f, processBinder.ProcessName );
          else
            sb.AppendFormat( R.AMCMPROCESSTRIGGER_STARTNAME_DESC_f, processBinder.ProcessName );
        }
      }
      else if( processBinder.Action == ProcessState.Ended )
      {
        // The Ended branch mirrors Started, with the same wildcard and trigger-once rules.
        if( string.IsNullOrEmpty( processBinder.ProcessName ) || string.Equals( processBinder.ProcessName, "*" ) )
        {
          if( processBinder.TriggerOnce )
            sb.Append( R.AMCMPROCESSTRIGGER_ENDONCENONAME_DESC );
          else
            sb.Append( R.AMCMPROCESSTRIGGER_ENDNONAME_DESC );
        }
        else
        {
          if( processBinder.TriggerOnce )
            sb.AppendFormat( R.AMCMPROCESSTRIGGER_ENDONCENAME_DESC_f, processBinder.ProcessName );
          else
            sb.AppendFormat( R.AMCMPROCESSTRIGGER_ENDNAME_DESC_f, processBinder.ProcessName );
        }
      }
      else if( processBinder.Action == ProcessState.Hung )
      {
        // Hung has no trigger-once variant, so TriggerOnce does not change this text.
        if( string.IsNullOrEmpty( processBinder.ProcessName ) || string.Equals( processBinder.ProcessName, "*" ) )
          sb.Append( R.AMCMPROCESSTRIGGER_HUNGNONAME_DESC );
        else
          sb.AppendFormat( R.AMCMPROCESSTRIGGER_HUNGNAME_DESC_f, processBinder.ProcessName );
      }

      // The already-started suffix does not depend on the action. It is appended even when Action
      // matched none of the three branches above and nothing else was written.
      if( processBinder.Started )
      {
        sb.Append( R.AMCMPROCESSTRIGGER_ALREADYSTARTED_DESC );
      }
    }
    #endregion
  }
}
