using AutoMate.Constructs.v11;
using AutoMate.Triggers;

namespace AutoMate.Triggers.Stock.Binders
{
    /// <summary>SharePoint Binder</summary>
    public class SharePointBinder : AutoMate.Triggers.GenericBinder
    {
        #region Property Keys
        /// <summary>
        /// These keys are the names written to and read from AML; renaming one breaks loading of
        /// previously saved triggers.
        /// </summary>
        private const string PSiteURL = "SITEURL";
        private const string PScope = "SCOPE";
        private const string PList = "LIST";
        private const string PItemAdded = "ITEMADDED";
        private const string PItemUpdated = "ITEMUPDATED";
        private const string PItemDeleted = "ITEMDELETED";
        private const string PItemCheckedIn = "ITEMCHECKEDIN";
        private const string PItemCheckedOut = "ITEMCHECKEDOUT";
        private const string PItemUncheckedOut = "ITEMUNCHECKEDOUT";
        private const string PItemFileMoved = "ITEMFILEMOVED";
        private const string PItemAttachmentAdded = "ITEMATTACHMENTADDED";
        private const string PItemAttachmentDeleted = "ITEMATTACHMENTDELETED";
        private const string PFieldAdded = "FIELDADDED";
        private const string PFieldUpdated = "FIELDUPDATED";
        private const string PFieldDeleted = "FIELDDELETED";
        private const string PEmailReceived = "EMAILRECEIVED";
        private const string PWorkflowStarted = "WORKFLOWSTARTED";
        private const string PWorkflowPostponed = "WORKFLOWPOSTPONED";
        private const string PWorkflowCompleted = "WORKFLOWCOMPLETED";
        private const string PListAdded = "LISTADDED";
        private const string PListDeleted = "LISTDELETED";
        private const string PGroupAdded = "GROUPADDED";
        private const string PGroupUpdated = "GROUPUPDATED";
        private const string PGroupDeleted = "GROUPDELETED";
        private const string PGroupUserAdded = "GROUPUSERADDED";
        private const string PGroupUserDeleted = "GROUPUSERDELETED";
        private const string PRoleDefinitionAdded = "ROLEDEFINITIONADDED";
        private const string PRoleDefinitionUpdated = "ROLEDEFINITIONUPDATED";
        private const string PRoleDefinitionDeleted = "ROLEDEFINITIONDELETED";
        private const string PRoleAssignmentAdded = "ROLEASSIGNMENTADDED";
        private const string PRoleAssignmentDeleted = "ROLEASSIGNMENTDELETED";
        private const string PUserType = "USERTYPE";
        private const string PUsername = "USERNAME";
        private const string PPassword = "PASSWORD";
        private const string PDomain = "DOMAIN";
        #endregion

        /// <summary>Gets or sets the SharePoint site URL.</summary>
        /// <value>The SharePoint site URL.</value>
        /// <remarks>Persisted in AML with the key SITEURL.</remarks>
        public string SiteURL { get { return GetString(nameof(SiteURL)); } set { SetValue(nameof(SiteURL), value); } }
        /// <summary>Gets or sets the list name.</summary>
        /// <value>The list name.</value>
        /// <remarks>Persisted in AML with the key LIST.</remarks>
        public string List { get { return GetString(nameof(List)); } set { SetValue(nameof(List), value); } }
        /// <summary>Gets or sets the scope.</summary>
        /// <value>The scope.</value>
        /// <remarks>Persisted in AML with the key SCOPE.</remarks>
        public ScopeType Scope { get { return GetValue<ScopeType>(nameof(Scope)); } set { SetValue(nameof(Scope), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on item add.</summary>
        /// <value>True if item added, false if not.</value>
        /// <remarks>Persisted in AML with the key ITEMADDED.</remarks>
        public bool ItemAdded { get { return GetBoolean(nameof(ItemAdded)); } set { SetValue(nameof(ItemAdded), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on item update.</summary>
        /// <value>True if item updated, false if not.</value>
        /// <remarks>Persisted in AML with the key ITEMUPDATED.</remarks>
        public bool ItemUpdated { get { return GetBoolean(nameof(ItemUpdated)); } set { SetValue(nameof(ItemUpdated), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on item delete.</summary>
        /// <value>True if item deleted, false if not.</value>
        /// <remarks>Persisted in AML with the key ITEMDELETED.</remarks>
        public bool ItemDeleted { get { return GetBoolean(nameof(ItemDeleted)); } set { SetValue(nameof(ItemDeleted), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on item check in.</summary>
        /// <value>True if item checked in, false if not.</value>
        /// <remarks>Persisted in AML with the key ITEMCHECKEDIN.</remarks>
        public bool ItemCheckedIn { get { return GetBoolean(nameof(ItemCheckedIn)); } set { SetValue(nameof(ItemCheckedIn), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on item check out.</summary>
        /// <value>True if item checked out, false if not.</value>
        /// <remarks>Persisted in AML with the key ITEMCHECKEDOUT.</remarks>
        public bool ItemCheckedOut { get { return GetBoolean(nameof(ItemCheckedOut)); } set { SetValue(nameof(ItemCheckedOut), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on item check out abort.</summary>
        /// <value>True if item check out aborted, false if not.</value>
        /// <remarks>Persisted in AML with the key ITEMUNCHECKEDOUT.</remarks>
        public bool ItemUncheckedOut { get { return GetBoolean(nameof(ItemUncheckedOut)); } set { SetValue(nameof(ItemUncheckedOut), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on item file move.</summary>
        /// <value>True if item file moved, false if not.</value>
        /// <remarks>Persisted in AML with the key ITEMFILEMOVED.</remarks>
        public bool ItemFileMoved { get { return GetBoolean(nameof(ItemFileMoved)); } set { SetValue(nameof(ItemFileMoved), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on attachment add.</summary>
        /// <value>True if attachment added, false if not.</value>
        /// <remarks>Persisted in AML with the key ITEMATTACHMENTADDED.</remarks>
        public bool ItemAttachmentAdded { get { return GetBoolean(nameof(ItemAttachmentAdded)); } set { SetValue(nameof(ItemAttachmentAdded), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on attachment delete.</summary>
        /// <value>True if attachment deleted, false if not.</value>
        /// <remarks>Persisted in AML with the key ITEMATTACHMENTDELETED.</remarks>
        public bool ItemAttachmentDeleted { get { return GetBoolean(nameof(ItemAttachmentDeleted)); } set { SetValue(nameof(ItemAttachmentDeleted), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on field add.</summary>
        /// <value>True if field added, false if not.</value>
        /// <remarks>Persisted in AML with the key FIELDADDED.</remarks>
        public bool FieldAdded { get { return GetBoolean(nameof(FieldAdded)); } set { SetValue(nameof(FieldAdded), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on field update.</summary>
        /// <value>True if field updated, false if not.</value>
        /// <remarks>Persisted in AML with the key FIELDUPDATED.</remarks>
        public bool FieldUpdated { get { return GetBoolean(nameof(FieldUpdated)); } set { SetValue(nameof(FieldUpdated), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on field delete.</summary>
        /// <value>True if field deleted, false if not.</value>
        /// <remarks>Persisted in AML with the key FIELDDELETED.</remarks>
        public bool FieldDeleted { get { return GetBoolean(nameof(FieldDeleted)); } set { SetValue(nameof(FieldDeleted), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on email receive.</summary>
        /// <value>True if email received, false if not.</value>
        /// <remarks>Persisted in AML with the key EMAILRECEIVED.</remarks>
        public bool EmailReceived { get { return GetBoolean(nameof(EmailReceived)); } set { SetValue(nameof(EmailReceived), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on workflow start.</summary>
        /// <value>True if workflow started, false if not.</value>
        /// <remarks>Persisted in AML with the key WORKFLOWSTARTED.</remarks>
        public bool WorkflowStarted { get { return GetBoolean(nameof(WorkflowStarted)); } set { SetValue(nameof(WorkflowStarted), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on workflow postpone.</summary>
        /// <value>True if workflow postponed, false if not.</value>
        /// <remarks>Persisted in AML with the key WORKFLOWPOSTPONED.</remarks>
        public bool WorkflowPostponed { get { return GetBoolean(nameof(WorkflowPostponed)); } set { SetValue(nameof(WorkflowPostponed), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on workflow complete.</summary>
        /// <value>True if workflow completed, false if not.</value>
        /// <remarks>Persisted in AML with the key WORKFLOWCOMPLETED.</remarks>
        public bool WorkflowCompleted { get { return GetBoolean(nameof(WorkflowCompleted)); } set { SetValue(nameof(WorkflowCompleted), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on list add.</summary>
        /// <value>True if list added, false if not.</value>
        /// <remarks>Persisted in AML with the key LISTADDED.</remarks>
        public bool ListAdded { get { return GetBoolean(nameof(ListAdded)); } set { SetValue(nameof(ListAdded), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on list delete.</summary>
        /// <value>True if list deleted, false if not.</value>
        /// <remarks>Persisted in AML with the key LISTDELETED.</remarks>
        public bool ListDeleted { get { return GetBoolean(nameof(ListDeleted)); } set { SetValue(nameof(ListDeleted), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on group add.</summary>
        /// <value>True if group added, false if not.</value>
        /// <remarks>Persisted in AML with the key GROUPADDED.</remarks>
        public bool GroupAdded { get { return GetBoolean(nameof(GroupAdded)); } set { SetValue(nameof(GroupAdded), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on group update.</summary>
        /// <value>True if group updated, false if not.</value>
        /// <remarks>Persisted in AML with the key GROUPUPDATED.</remarks>
        public bool GroupUpdated { get { return GetBoolean(nameof(GroupUpdated)); } set { SetValue(nameof(GroupUpdated), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on group delete.</summary>
        /// <value>True if group deleted, false if not.</value>
        /// <remarks>Persisted in AML with the key GROUPDELETED.</remarks>
        public bool GroupDeleted { get { return GetBoolean(nameof(GroupDeleted)); } set { SetValue(nameof(GroupDeleted), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on group user add.</summary>
        /// <value>True if group user added, false if not.</value>
        /// <remarks>Persisted in AML with the key GROUPUSERADDED.</remarks>
        public bool GroupUserAdded { get { return GetBoolean(nameof(GroupUserAdded)); } set { SetValue(nameof(GroupUserAdded), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on group user delete.</summary>
        /// <value>True if group user deleted, false if not.</value>
        /// <remarks>Persisted in AML with the key GROUPUSERDELETED.</remarks>
        public bool GroupUserDeleted { get { return GetBoolean(nameof(GroupUserDeleted)); } set { SetValue(nameof(GroupUserDeleted), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on role definition add.</summary>
        /// <value>True if role definition added, false if not.</value>
        /// <remarks>Persisted in AML with the key ROLEDEFINITIONADDED.</remarks>
        public bool RoleDefinitionAdded { get { return GetBoolean(nameof(RoleDefinitionAdded)); } set { SetValue(nameof(RoleDefinitionAdded), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on role definition update.</summary>
        /// <value>True if role definition updated, false if not.</value>
        /// <remarks>Persisted in AML with the key ROLEDEFINITIONUPDATED.</remarks>
        public bool RoleDefinitionUpdated { get { return GetBoolean(nameof(RoleDefinitionUpdated)); } set { SetValue(nameof(RoleDefinitionUpdated), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on role definition delete.</summary>
        /// <value>True if role definition deleted, false if not.</value>
        /// <remarks>Persisted in AML with the key ROLEDEFINITIONDELETED.</remarks>
        public bool RoleDefinitionDeleted { get { return GetBoolean(nameof(RoleDefinitionDeleted)); } set { SetValue(nameof(RoleDefinitionDeleted), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on role assignment add.</summary>
        /// <value>True if role assignment added, false if not.</value>
        /// <remarks>Persisted in AML with the key ROLEASSIGNMENTADDED.</remarks>
        public bool RoleAssignmentAdded { get { return GetBoolean(nameof(RoleAssignmentAdded)); } set { SetValue(nameof(RoleAssignmentAdded), value); } }
        /// <summary>Gets or sets a value indicating whether the list change is on role assignment delete.</summary>
        /// <value>True if role assignment deleted, false if not.</value>
        /// <remarks>Persisted in AML with the key ROLEASSIGNMENTDELETED.</remarks>
        public bool RoleAssignmentDeleted { get { return GetBoolean(nameof(RoleAssignmentDeleted)); } set { SetValue(nameof(RoleAssignmentDeleted), value); } }

        /// <summary>Gets or sets the user mode. This dictates which additional properties are persisted.</summary>
        /// <value>The user mode.</value>
        /// <remarks>
        /// <para>Persisted in AML with the key USERTYPE.</para>
        /// <para>Specifying Specified persists the username, password and domain as well.</para>
        /// </remarks>
        public FileUserMode UserMode { get { return GetValue<FileUserMode>(nameof(UserMode)); } set { SetValue(nameof(UserMode), value); } }
        /// <summary>Gets or sets the Domain.</summary>
        /// <value>The Domain.</value>
        /// <remarks>Persisted in AML with the key DOMAIN.</remarks>
        public string Domain { get { return GetString(nameof(Domain)); } set { SetValue(nameof(Domain), value); } }
        /// <summary>Gets or sets the SharePoint username.</summary>
        /// <value>The SharePoint username.</value>
        /// <remarks>Persisted in AML with the key USERNAME.</remarks>
        public string Username { get { return GetString(nameof(Username)); } set { SetValue(nameof(Username), value); } }
        /// <summary>Gets or sets the SharePoint password.</summary>
        /// <value>The SharePoint password.</value>
        /// <remarks>Persisted in AML with the key PASSWORD.</remarks>
        public string Password { get { return GetString(nameof(Password)); } set { SetValue(nameof(Password), value); } }

        /// <summary>Loads the specified construct.</summary>
        /// <param name="construct">The construct.</param>
        public override void Load(TriggerConstruct construct)
        {
            // The base load runs first so that the shared binder state is in place before the
            // SharePoint values are copied.
            base.Load(construct);
            // The cast throws if the construct is not a SharePointTriggerConstruct; callers must
            // pair this binder with that construct.
            SharePointTriggerConstruct c = (SharePointTriggerConstruct)construct;

            this.SiteURL = c.SiteURL;
            this.Scope = c.Scope;
            this.List = c.List;
            this.ItemAdded = c.ItemAdded;
            this.ItemUpdated = c.ItemUpdated;
            this.ItemDeleted = c.ItemDeleted;
            this.ItemCheckedIn = c.ItemCheckedIn;
            this.ItemCheckedOut = c.ItemCheckedOut;
            this.ItemUncheckedOut = c.ItemUncheckedOut;
            this.ItemFileMoved = c.ItemFileMoved;
            this.ItemAttachmentAdded = c.ItemAttachmentAdded;
            this.ItemAttachmentDeleted = c.ItemAttachmentDeleted;
            this.FieldAdded = c.FieldAdded;
            this.FieldUpdated = c.FieldUpdated;
            this.FieldDeleted = c.FieldDeleted;
            this.EmailReceived = c.EmailReceived;
            this.WorkflowStarted = c.WorkflowStarted;
            this.WorkflowPostponed = c.WorkflowPostponed;
            this.WorkflowCompleted = c.WorkflowCompleted;
            this.ListAdded = c.ListAdded;
            this.ListDeleted = c.ListDeleted;
            this.GroupAdded = c.GroupAdded;
            this.GroupUpdated = c.GroupUpdated;
            this.GroupDeleted = c.GroupDeleted;
            this.GroupUserAdded = c.GroupUserAdded;
            this.GroupUserDeleted = c.GroupUserDeleted;
            this.RoleDefinitionAdded = c.RoleDefinitionAdded;
            this.RoleDefinitionUpdated = c.RoleDefinitionUpdated;
            this.RoleDefinitionDeleted = c.RoleDefinitionDeleted;
            this.RoleAssignmentAdded = c.RoleAssignmentAdded;
            this.RoleAssignmentDeleted = c.RoleAssignmentDeleted;
            this.Domain = c.Domain;
            this.Username = c.UserName;
            // The construct holds the password encrypted, so it is decrypted here and kept in
            // plain form on the binder.
            string s = c.Password;
            // An empty or null password skips decryption and is stored unchanged, so "no password"
            // survives the round trip.
            if (!string.IsNullOrEmpty(s))
            {
                s = Decrypt(s);
            }
            this.Password = s;
            // UserMode is copied regardless of its value, and the credentials above are copied
            // whether or not it is Specified; only the AML save filters them.
            this.UserMode = c.UserMode;
        }

        /// <summary>Saves the specified construct.</summary>
        /// <param name="construct">The construct.</param>
        public override void Save(TriggerConstruct construct)
        {
            // The base save runs first, in the same order as Load, so the shared state is written
            // before the SharePoint values.
            base.Save(construct);
            SharePointTriggerConstruct c = (SharePointTriggerConstruct)construct;

            c.SiteURL = this.SiteURL;
            c.Scope = this.Scope;
            c.List = this.List;
            c.ItemAdded = this.ItemAdded;
            c.ItemUpdated = this.ItemUpdated;
            c.ItemDeleted = this.ItemDeleted;
            c.ItemCheckedIn = this.ItemCheckedIn;
            c.ItemCheckedOut = this.ItemCheckedOut;
            c.ItemUncheckedOut = this.ItemUncheckedOut;
            c.ItemFileMoved = this.ItemFileMoved;
            c.ItemAttachmentAdded = this.ItemAttachmentAdded;
            c.ItemAttachmentDeleted = this.ItemAttachmentDeleted;
            c.FieldAdded = this.FieldAdded;
            c.FieldUpdated = this.FieldUpdated;
            c.FieldDeleted = this.FieldDeleted;
            c.EmailReceived = this.EmailReceived;
            c.WorkflowStarted = this.WorkflowStarted;
            c.WorkflowPostponed = this.WorkflowPostponed;
            c.WorkflowCompleted = this.WorkflowCompleted;
            c.ListAdded = this.ListAdded;
            c.ListDeleted = this.ListDeleted;
            c.GroupAdded = this.GroupAdded;
            c.GroupUpdated = this.GroupUpdated;
            c.GroupDeleted = this.GroupDeleted;
            c.GroupUserAdded = this.GroupUserAdded;
            c.GroupUserDeleted = this.GroupUserDeleted;
            c.RoleDefinitionAdded = this.RoleDefinitionAdded;
            c.RoleDefinitionUpdated = this.RoleDefinitionUpdated;
            c.RoleDefinitionDeleted = this.RoleDefinitionDeleted;
            c.RoleAssignmentAdded = this.RoleAssignmentAdded;
            c.RoleAssignmentDeleted = this.RoleAssignmentDeleted;
            c.Domain = this.Domain;
            c.UserName = this.Username;
            // The plain password is encrypted before it reaches the construct, mirroring the
            // decryption in Load; empty or null is passed through unencrypted.
            string s = this.Password;
            if (!string.IsNullOrEmpty(s))
            {
                s = Encrypt(s);
            }
            c.Password = s;
            c.UserMode = this.UserMode;
        }

        /// <summary>Loads the specified AutoMate Language Reader.</summary>
        /// <param name="aml">The AutoMate Language Reader.</param>
        public override void Load(IAmlReader aml)
        {
            base.Load(aml);

            // Every AML read supplies a default, so a missing key yields a usable value instead of
            // failing.
            SiteURL = aml.GetStringDefault(PSiteURL, string.Empty);

            // Scope defaults to Web, and Save omits the key when it equals Web, so the two
            // defaults must stay in step.
            Scope = aml.GetEnumDefault<ScopeType>(PScope, ScopeType.Web);
            List = aml.GetStringDefault(PList, string.Empty);
            // ItemAdded is the only event that defaults to true; a trigger saved with no event
            // keys fires on item add.
            ItemAdded = aml.GetBooleanDefault(PItemAdded, true);
            ItemUpdated = aml.GetBooleanDefault(PItemUpdated, false);
            ItemDeleted = aml.GetBooleanDefault(PItemDeleted, false);
            ItemCheckedIn = aml.GetBooleanDefault(PItemCheckedIn, false);
            ItemCheckedOut = aml.GetBooleanDefault(PItemCheckedOut, false);
            ItemUncheckedOut = aml.GetBooleanDefault(PItemUncheckedOut, false);
            ItemFileMoved = aml.GetBooleanDefault(PItemFileMoved, false);
            ItemAttachmentAdded = aml.GetBooleanDefault(PItemAttachmentAdded, false);
            ItemAttachmentDeleted = aml.GetBooleanDefault(PItemAttachmentDeleted, false);
            FieldAdded = aml.GetBooleanDefault(PFieldAdded, false);
            FieldUpdated = aml.GetBooleanDefault(PFieldUpdated, false);
            FieldDeleted = aml.GetBooleanDefault(PFieldDeleted, false);
            EmailReceived = aml.GetBooleanDefault(PEmailReceived, false);
            WorkflowStarted = aml.GetBooleanDefault(PWorkflowStarted, false);
            WorkflowPostponed = aml.GetBooleanDefault(PWorkflowPostponed, false);
            WorkflowCompleted = aml.GetBooleanDefault(PWorkflowCompleted, false);
            ListAdded = aml.GetBooleanDefault(PListAdded, false);
            ListDeleted = aml.GetBooleanDefault(PListDeleted, false);
            GroupAdded = aml.GetBooleanDefault(PGroupAdded, false);
            GroupUpdated = aml.GetBooleanDefault(PGroupUpdated, false);
            GroupDeleted = aml.GetBooleanDefault(PGroupDeleted, false);
            GroupUserAdded = aml.GetBooleanDefault(PGroupUserAdded, false);
            GroupUserDeleted = aml.GetBooleanDefault(PGroupUserDeleted, false);
            RoleDefinitionAdded = aml.GetBooleanDefault(PRoleDefinitionAdded, false);
            RoleDefinitionUpdated = aml.GetBooleanDefault(PRoleDefinitionUpdated, false);
            RoleDefinitionDeleted = aml.GetBooleanDefault(PRoleDefinitionDeleted, false);
            RoleAssignmentAdded = aml.GetBooleanDefault(PRoleAssignmentAdded, false);
            RoleAssignmentDeleted = aml.GetBooleanDefault(PRoleAssignmentDeleted, false);
            // A missing user type loads as Specified, so older AML with only username, password
            // and domain still reads its credentials.
            UserMode = aml.GetEnumDefault<FileUserMode>(PUserType, FileUserMode.Specified);
            Username = aml.GetStringDefault(PUsername, string.Empty);
            // The AML holds the encrypted form; decryption is skipped for empty text so a blank
            // password stays blank.
            string s = aml.GetStringDefault(PPassword, string.Empty);
            if (!string.IsNullOrEmpty(s))
            {
                s = Decrypt(s);
            }
            Password = s;
            Domain = aml.GetStringDefault(PDomain, string.Empty);
        }

        /// <summary>Saves to the specified AutoMate Language Writer.</summary>
        /// <param name="aml">The AutoMate Language Writer.</param>
        public override void Save(IAmlWriter aml)
        {
            // Save writes only non-default values, so each omission below relies on the matching
            // default in the AML Load.
            base.Save(aml);
            aml.SetString(PSiteURL, SiteURL);

            // The list name is written only for List scope; under Web scope it is dropped and
            // reloads as empty.
            aml.SetEnumDefault(PScope, Scope, ScopeType.Web);
            if (Scope == ScopeType.List)
            {
                aml.SetString(PList, List);
            }
            // ItemAdded is written only when false because true is its load default; the other
            // events are written only when true because false is theirs.
            aml.SetBooleanDefault(PItemAdded, ItemAdded, true);
            if (ItemUpdated) aml.SetBoolean(PItemUpdated, ItemUpdated);
            if (ItemDeleted) aml.SetBoolean(PItemDeleted, ItemDeleted);
            if (ItemCheckedIn) aml.SetBoolean(PItemCheckedIn, ItemCheckedIn);
            // The order of writes here differs from Load, which is harmless because values are
            // read by key.
            if (ItemUncheckedOut) aml.SetBoolean(PItemUncheckedOut, ItemUncheckedOut);
            if (ItemCheckedOut) aml.SetBoolean(PItemCheckedOut, ItemCheckedOut);
            if (ItemFileMoved) aml.SetBoolean(PItemFileMoved, ItemFileMoved);
            if (ItemAttachmentAdded) aml.SetBoolean(PItemAttachmentAdded, ItemAttachmentAdded);
            if (ItemAttachmentDeleted) aml.SetBoolean(PItemAttachmentDeleted, ItemAttachmentDeleted);
            if (FieldAdded) aml.SetBoolean(PFieldAdded, FieldAdded);
            if (FieldUpdated) aml.SetBoolean(PFieldUpdated, FieldUpdated);
            if (FieldDeleted) aml.SetBoolean(PFieldDeleted, FieldDeleted);
            if (EmailReceived) aml.SetBoolean(PEmailReceived, EmailReceived);
            if (WorkflowStarted) aml.SetBoolean(PWorkflowStarted, WorkflowStarted);
            if (WorkflowPostponed) aml.SetBoolean(PWorkflowPostponed, WorkflowPostponed);
            if (WorkflowCompleted) aml.SetBoolean(PWorkflowCompleted, WorkflowCompleted);
            // List, group and role events are written only under Web scope; under List scope they
            // are not saved and reload as false.
            if (Scope == ScopeType.Web)
            {
                if (ListAdded) aml.SetBoolean(PListAdded, ListAdded);
                if (ListDeleted) aml.SetBoolean(PListDeleted, ListDeleted);
                if (GroupAdded) aml.SetBoolean(PGroupAdded, GroupAdded);
                if (GroupUpdated) aml.SetBoolean(PGroupUpdated, GroupUpdated);
                if (GroupDeleted) aml.SetBoolean(PGroupDeleted, GroupDeleted);
                if (GroupUserAdded) aml.SetBoolean(PGroupUserAdded, GroupUserAdded);
                if (GroupUserDeleted) aml.SetBoolean(PGroupUserDeleted, GroupUserDeleted);
                if (RoleDefinitionAdded) aml.SetBoolean(PRoleDefinitionAdded, RoleDefinitionAdded);
                if (RoleDefinitionUpdated) aml.SetBoolean(PRoleDefinitionUpdated, RoleDefinitionUpdated);
                if (RoleDefinitionDeleted) aml.SetBoolean(PRoleDefinitionDeleted, RoleDefinitionDeleted);
                if (RoleAssignmentAdded) aml.SetBoolean(PRoleAssignmentAdded, RoleAssignmentAdded);
                if (RoleAssignmentDeleted) aml.SetBoolean(PRoleAssignmentDeleted, RoleAssignmentDeleted);
            }

            // The user type is written for every mode, since a missing one reloads as Specified.
            aml.SetEnum(PUserType, UserMode);
            // Credentials are written only for Specified mode, so switching to another mode
            // discards the stored username, password and domain on save.
            if (UserMode == FileUserMode.Specified)
            {
                aml.SetString(PUsername, Username);
                string s = Password;
                if (!string.IsNullOrEmpty(s))
                {
                    // The password is encrypted before writing, matching the decryption in Load;
                    // an empty password is written as empty text.
                    s = Encrypt(s);
                }
                aml.SetString(PPassword, s);
                aml.SetString(PDomain, Domain);
            }
        }
    }
}
