/*
 * Defines the SNMP trap trigger, registered as "amsnmptraptrigger" with its construct and
 * SNMPBinder. Describe builds a summary from the binder in order: a sender clause, then one clause
 * for each filter that is not "Any" (compared case-insensitively). It ends with notes when OIDs or
 * time ticks are not shown in string notation.
 */
using AutoMate.Resources.Triggers.SNMP;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Utilities.v11;
using System;
using System.Drawing;
using System.Text;

namespace AutoMate.Triggers.Stock
{
  [TriggerAttribute( "amsnmptraptrigger", Construct = typeof( Constructs.v11.SNMPTriggerConstruct ),
    Binder = typeof( AutoMate.Triggers.Stock.Binders.SNMPBinder ), LicenseId = "099B8F7C-7C89-4DB5-ACC9-5795B7C6763C" )]
  public class SNMPTrigger : Trigger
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
        return IconHelper.GetSize16( R.TriggerSNMP );
      }
    }

    public override Icon TriggerIcon24
    {
      get
      {
        return IconHelper.GetSize24( R.TriggerSNMP );
      }
    }

    public override Icon TriggerIcon32
    {
      get
      {
        return IconHelper.GetSize32( R.TriggerSNMP );
      }
    }

    public override Icon TriggerIcon48
    {
      get
      {
        return IconHelper.GetSize48( R.TriggerSNMP );
      }
    }

    public override Icon TriggerIcon64
    {
      get
      {
        return IconHelper.GetSize64( R.TriggerSNMP );
      }
    }

    public override HelpTopics HelpTopic
    {
      get
      {
        return ( Library.Suite == HostSuite.ObraNix ? HelpTopics.HelpP4DTriggerSNMP : HelpTopics.HelpTriggerSNMP );
      }
    }
    #endregion

    #region Describe

    protected override void Describe( Triggers.IBinder binder, StringBuilder sb )
    {
      SNMPBinder snmpBinder = ( SNMPBinder )binder;
      // When both ends equal "Any" there is no address filter, and the plain sentence is used.
      // IPStart, IPEnd and the text filters below must be non-null, because Equals is called on
      // each of them.
      if( snmpBinder.IPStart.Equals( "Any", StringComparison.InvariantCultureIgnoreCase ) && snmpBinder.IPEnd.Equals( "Any", StringComparison.InvariantCultureIgnoreCase ) )
      {
        sb.Append( R.TriggerSDSNMP );
      }
      else
      {
        if( !String.IsNullOrEmpty( snmpBinder.IPEnd ) )
        {
          sb.AppendFormat( R.TriggerSDSNMP_IpRange, snmpBinder.IPStart, snmpBinder.IPEnd );
        }
        else
        {
          sb.Append( R.TriggerSDSNMP );
        }
      }

      if( !snmpBinder.Community.Equals( "Any", StringComparison.InvariantCultureIgnoreCase ) )
      {
        sb.AppendFormat( R.TriggerSDSNMP_Community, snmpBinder.Community );
      }

      if( !snmpBinder.Enterprise.Equals( "Any", StringComparison.InvariantCultureIgnoreCase ) )
      {
        sb.AppendFormat( R.TriggerSDSNMP_Enterprise, snmpBinder.Enterprise );
      }

      // EnterpriseSpecific is the one generic type left out of the text. Any other value is
      // formatted into the clause by its enum name.
      if( snmpBinder.GenericType != SNMPGenericType.EnterpriseSpecific )
      {
        sb.AppendFormat( R.TriggerSDSNMP_GenericType, snmpBinder.GenericType );
      }

      if( !snmpBinder.SpecificType.Equals( "Any", StringComparison.InvariantCultureIgnoreCase ) )
      {
        sb.AppendFormat( R.TriggerSDSNMP_SpecificType, snmpBinder.SpecificType );
      }

      // Each of these two flags adds a fixed note when it is false and nothing when it is true.
      if( !snmpBinder.OIDStringNotation )
      {
        sb.Append( R.TriggerSDSNMP_OID );
      }
      if( !snmpBinder.TimetickStringNotation )
      {
        sb.Append( R.TriggerSDSNMP_TimeValues );
      }
    }
    #endregion
  }
}
