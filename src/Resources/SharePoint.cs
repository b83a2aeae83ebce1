/*
 * Holds the SharePoint trigger's texts and icon. Its short description is named
 * TriggerDescription, without the 1 suffix used by the other trigger classes. The base sentence
 * watches either a site or a list on a site. Event fragments and one account fragment follow, each
 * beginning with a space, as in: Watches the list Tasks on the site /teams/ops. Fires when an item
 * is added. Connects as user svc.
 */
using System.Drawing;

namespace AutoMate.Resources.Triggers.SharePoint
{
    /// <summary>
    /// The texts and icon of the SharePoint trigger.
    /// </summary>
    public static class R
    {
        public const string TriggerLabel = "SharePoint";
        public const string TriggerTitle = "SharePoint Trigger";
        public const string TriggerDescription = "Starts the task when a SharePoint site or list changes.";
        public const string VectorDrawingBrush = "";
        /// <summary>
        /// The site form takes only the site, in {0}.
        /// </summary>
        public const string TriggerDescriptionSite_f = "Watches the site {0}.";
        /// <summary>
        /// In the list form the list comes first as {0} and the site second as {1}, the reverse of
        /// how the site-only form uses {0}.
        /// </summary>
        public const string TriggerDescriptionList_f = "Watches the list {0} on the site {1}.";
        /// <summary>
        /// The item events, including check-in, check-out, file moves and attachments, are whole
        /// sentences that take no values.
        /// </summary>
        public const string ItemAdded = " Fires when an item is added.";
        public const string ItemUpdated = " Fires when an item is updated.";
        public const string ItemDeleted = " Fires when an item is deleted.";
        public const string ItemCheckedIn = " Fires when an item is checked in.";
        public const string ItemCheckedOut = " Fires when an item is checked out.";
        public const string ItemUncheckedOut = " Fires when an item's check-out is undone.";
        public const string ItemFileMoved = " Fires when an item's file is moved.";
        public const string ItemAttachmentAdded = " Fires when an attachment is added.";
        public const string ItemAttachmentDeleted = " Fires when an attachment is deleted.";
        /// <summary>
        /// The field, e-mail and workflow fragments also take no values.
        /// </summary>
        public const string FieldAdded = " Fires when a field is added.";
        public const string FieldUpdated = " Fires when a field is updated.";
        public const string FieldDeleted = " Fires when a field is deleted.";
        public const string EmailReceived = " Fires when an e-mail is received.";
        public const string WorkflowStarted = " Fires when a workflow starts.";
        public const string WorkflowPostponed = " Fires when a workflow is postponed.";
        public const string WorkflowCompleted = " Fires when a workflow completes.";
        /// <summary>
        /// The list, group and role fragments describe changes at site level and likewise take no
        /// values.
        /// </summary>
        public const string ListAdded = " Fires when a list is added.";
        public const string ListDeleted = " Fires when a list is deleted.";
        public const string GroupAdded = " Fires when a group is added.";
        public const string GroupUpdated = " Fires when a group is updated.";
        public const string GroupDeleted = " Fires when a group is deleted.";
        public const string GroupUserAdded = " Fires when a user is added to a group.";
        public const string GroupUserDeleted = " Fires when a user is removed from a group.";
        public const string RoleDefinitionAdded = " Fires when a role definition is added.";
        public const string RoleDefinitionUpdated = " Fires when a role definition is updated.";
        public const string RoleDefinitionDeleted = " Fires when a role definition is deleted.";
        public const string RoleAssignmentAdded = " Fires when a role is assigned.";
        public const string RoleAssignmentDeleted = " Fires when a role assignment is removed.";
        /// <summary>
        /// These share their names with the file trigger's account fragments but read "Connects"
        /// instead of "Watches". {0} is the user and {1} the domain.
        /// </summary>
        public const string AMCMFILETRIGGER_DEFAULTUSER = " Connects as the default user.";
        public const string FILETRIGGER_FILEUSER_USERNAMEDOMAIN_TAG_f = " Connects as user {0} of domain {1}.";
        public const string FILETRIGGER_FILEUSER_USERNAME_TAG_f = " Connects as user {0}.";

        /// <summary>
        /// Each read builds a new Icon through Art.Blank.
        /// </summary>
        public static Icon TriggerSharePoint
        {
            get { return Art.Blank(); }
        }
    }
}
