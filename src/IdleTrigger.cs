/*
 * Defines the idle trigger. Its attribute registers the key "amidletrigger" together with a
 * construct type and IdleBinder. Its branding members return strings and icons from the idle
 * resource set. Describe turns a bound configuration into text that includes the configured delay.
 */
using AutoMate.Resources.Triggers.Idle;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Utilities.v11;
using System.Drawing;
using System.Text;

namespace AutoMate.Triggers.Stock
{
  [TriggerAttribute( "amidletrigger", Construct = typeof( Constructs.v11.IdleTriggerConstruct ),
    Binder = typeof( AutoMate.Triggers.Stock.Binders.IdleBinder ), LicenseId = "A9A1E94B-B3F9-4B6D-BF83-6DC3038DBF36" )]
  public class IdleTrigger : Trigger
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
        return IconHelper.GetSize16( R.TriggerIdle );
      }
    }

    public override Icon TriggerIcon24
    {
      get
      {
        return IconHelper.GetSize24( R.TriggerIdle );
      }
    }

    public override Icon TriggerIcon32
    {
      get
      {
        return IconHelper.GetSize32( R.TriggerIdle );
      }
    }

    public override Icon TriggerIcon48
    {
      get
      {
        return IconHelper.GetSize48( R.TriggerIdle );
      }
    }

    public override Icon TriggerIcon64
    {
      get
      {
        return IconHelper.GetSize64( R.TriggerIdle );
      }
    }

    public override HelpTopics HelpTopic
    {
      get
      {
        // Under the ObraNix suite this returns the P4D help topic; every other suite gets the
        // plain idle topic.
        return ( Library.Suite == HostSuite.ObraNix ? HelpTopics.HelpP4DTriggerIdle : HelpTopics.HelpTriggerIdle );
      }
    }
    #endregion

    #region Describe

    protected override void Describe( Triggers.IBinder binder, StringBuilder sb )
    {
      // Unlike the other triggers in this document, this one lets the base class write its part
      // first, so the delay text is appended after whatever the base produced.
      base.Describe( binder, sb );

      // The binder must be an IdleBinder, because the cast throws InvalidCastException for any
      // other type.
      var idleBinder = ( IdleBinder )binder;
      sb.AppendFormat( R.AMCMIDLE_DESC_f, idleBinder.Delay );
    }
    #endregion
  }
}
