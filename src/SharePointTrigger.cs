/*
 * Defines the SharePoint trigger, registered as "amsharepointtrigger" with its construct and
 * SharePointBinder. Unlike the other triggers in this document, its attribute also sets
 * LicenseNeeded to ProductionLicense. Describe writes a site or list clause, then one fixed
 * fragment for each event flag that is set, then a clause for the user the trigger runs as.
 */
using AutoMate.Resources.Triggers.SharePoint;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Utilities.v11;
using System;
using System.Drawing;
using System.Text;

namespace AutoMate.Triggers.Stock
{
  [TriggerAttribute( "amsharepointtrigger", Construct = typeof( Constructs.v11.SharePointTriggerConstruct ),
    Binder = typeof( AutoMate.Triggers.Stock.Binders.SharePointBinder ), LicenseNeeded = LicenseType.ProductionLicense, 
    LicenseId = "3406E078-C546-479C-9397-981DFDA921DE" )]
  public class SharePointTrigger : Trigger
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
        return R.TriggerDescription;
      }
    }

    /// <summary>
    /// All five icon properties pass the same TriggerSharePoint resource to the matching IconHelper
    /// size method.
    /// </summary>
    public override Icon TriggerIcon16
    {
      get
      {
        return IconHelper.GetSize16( R.TriggerSharePoint );
      }
    }

    public override Icon TriggerIcon24
    {
      get
      {
        return IconHelper.GetSize24( R.TriggerSharePoint );
      }
    }

    public override Icon TriggerIcon32
    {
      get
      {
        return IconHelper.GetSize32( R.TriggerSharePoint );
      }
    }

    public override Icon TriggerIcon48
    {
      get
      {
        return IconHelper.GetSize48( R.TriggerSharePoint );
      }
    }

    public override Icon TriggerIcon64
    {
      get
      {
        return IconHelper.GetSize64( R.TriggerSharePoint );
      }
    }

    public override HelpTopics HelpTopic
    {
      get
      {
        // The help topic depends on the host suite, so the same trigger opens a different help
        // page under ObraNix.
        return ( Library.Suite == HostSuite.ObraNix ? HelpTopics.HelpP4DTriggerSharePoint : HelpTopics.HelpTriggerSharePoint );
      }
    }
    #endregion

    #region Describe

    protected override void Describe( Triggers.IBinder binder, StringBuilder sb )
    {
      // The binder must be a SharePointBinder, because the cast throws for any other type.
      var sharepointBinder = ( SharePointBinder )binder;
      // A null, empty or whitespace-only list name describes the whole site. Otherwise the list
      // name goes into the format first and the site URL second.
      if( String.IsNullOrWhiteSpace( sharepointBinder.List ) )
      {
        sb.AppendFormat( R.TriggerDescriptionSite_f, sharepointBinder.SiteURL );
      }
      else
      {
        sb.AppendFormat( R.TriggerDescriptionList_f, sharepointBinder.List, sharepointBinder.SiteURL );
      }

      // Each event flag is checked on its own, in this fixed order. Selecting ItemAdded and
      // ItemDeleted, for example, appends both fragments with ItemAdded first. No separators are
      // added here, so any spacing must come from the resource strings themselves.
      if( sharepointBinder.ItemAdded )
      {
        sb.Append( R.ItemAdded );
      }
      if( sharepointBinder.ItemUpdated )
      {
        sb.Append( R.ItemUpdated );
      }
      if( sharepointBinder.ItemDeleted )
      {
        sb.Append( R.ItemDeleted );
      }
      if( sharepointBinder.ItemCheckedIn )
      {
        sb.Append( R.ItemCheckedIn );
      }
      if( sharepointBinder.ItemCheckedOut )
      {
        sb.Append( R.ItemCheckedOut );
      }
      if( sharepointBinder.ItemUncheckedOut )
      {
        sb.Append( R.ItemUncheckedOut );
      }
      if( sharepointBinder.ItemFileMoved )
      {
        sb.Append( R.ItemFileMoved );
      }
      if( sharepointBinder.ItemAttachmentAdded )
      {
        sb.Append( R.ItemAttachmentAdded );
      }
      if( sharepointBinder.ItemAttachmentDeleted )
      {
        sb.Append( R.ItemAttachmentDeleted );
      }
      // The field, email, workflow, list, group and role flags follow the item flags under the
      // same one-fragment-per-flag rule.
      if( sharepointBinder.FieldAdded )
      {
        sb.Append( R.FieldAdded );
      }
      if( sharepointBinder.FieldUpdated )
      {
        sb.Append( R.FieldUpdated );
      }
      if( sharepointBinder.FieldDeleted )
      {
        sb.Append( R.FieldDeleted );
      }
      if( sharepointBinder.EmailReceived )
      {
        sb.Append( R.EmailReceived );
      }
      if( sharepointBinder.WorkflowStarted )
      {
        sb.Append( R.WorkflowStarted );
      }
      if( sharepointBinder.WorkflowPostponed )
      {
        sb.Append( R.WorkflowPostponed );
      }
      if( sharepointBinder.WorkflowCompleted )
      {
        sb.Append( R.WorkflowCompleted );
      }
      if( sharepointBinder.ListAdded )
      {
        sb.Append( R.ListAdded );
      }
      if( sharepointBinder.ListDeleted )
      {
        sb.Append( R.ListDeleted );
      }
      if( sharepointBinder.GroupAdded )
      {
        sb.Append( R.GroupAdded );
      }
      if( sharepointBinder.GroupUpdated )
      {
        sb.Append( R.GroupUpdated );
      }
      if( sharepointBinder.GroupDeleted )
      {
        sb.Append( R.GroupDeleted );
      }
      if( sharepointBinder.GroupUserAdded )
      {
        sb.Append( R.GroupUserAdded );
      }
      if( sharepointBinder.GroupUserDeleted )
      {
        sb.Append( R.GroupUserDeleted );
      }
      if( sharepointBinder.RoleDefinitionAdded )
      {
        sb.Append( R.RoleDefinitionAdded );
      }
      if( sharepointBinder.RoleDefinitionUpdated )
      {
        sb.Append( R.RoleDefinitionUpdated );
      }
      if( sharepointBinder.RoleDefinitionDeleted )
      {
        sb.Append( R.RoleDefinitionDeleted );
      }
      if( sharepointBinder.RoleAssignmentAdded )
      {
        sb.Append( R.RoleAssignmentAdded );
      }
      if( sharepointBinder.RoleAssignmentDeleted )
      {
        sb.Append( R.RoleAssignmentDeleted );
      }
      // The user mode is read as a FileUserMode, and its text comes from strings named for the
      // file trigger. AgentDefault appends the default-user note.
      if( sharepointBinder.UserMode == FileUserMode.AgentDefault )
      {
        sb.Append( R.AMCMFILETRIGGER_DEFAULTUSER );
      }
      else if( sharepointBinder.UserMode == FileUserMode.Specified )
      {
        // A Specified mode with an empty username appends no user clause at all. Any mode other
        // than AgentDefault or Specified also adds nothing.
        if( !String.IsNullOrEmpty( sharepointBinder.Username ) )
        {
          // The domain is shown only when both username and domain are non-empty. For example,
          // username "svc" with domain "CORP" uses the username-and-domain format.
          if( !String.IsNullOrEmpty( sharepointBinder.Domain ) )
          {
            sb.AppendFormat( R.FILETRIGGER_FILEUSER_USERNAMEDOMAIN_TAG_f, sharepointBinder.Username, sharepointBinder.Domain );
          }
          else
          {
            sb.AppendFormat( R.FILETRIGGER_FILEUSER_USERNAME_TAG_f, sharepointBinder.Username );
          }
        }
      }
      
    }
    #endregion
  }
}
