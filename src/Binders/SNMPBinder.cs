/*
 * Moves SNMP trap trigger settings in both directions between a bindable property store, a
 * server-side SNMPTriggerConstruct and an AML stream. Each filter is a string in which the
 * sentinel "Any" means no filter. Every load and save recomputes the matching mode enum (agent,
 * community, enterprise OID, code) from that string, so the two stay in step. Credentials are held
 * as an observable collection of SNMPCredentialBinding objects. On the construct they become an
 * ArrayList of SNMPCredential, and in AML they are flattened into five parallel comma-separated
 * lists that share one index per credential. Passwords are kept decrypted in the binder, pass
 * through Encrypt on every save path and Decrypt on every load path, and are left unchanged when
 * null or empty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;
using AutoMate.Constructs.v11;
using AutoMate.Triggers.Stock.Binders.SNMP;

namespace AutoMate.Triggers.Stock.Binders
{
    /// <summary>
    /// Binds a <see cref="SNMPTriggerConstruct"/> to a user control.
    /// </summary>
    public class SNMPBinder : GenericBinder
    {
        /// <summary>
        /// Sentinel meaning "match anything". It is also the default in every string read and write
        /// of IPStart, IPEnd, Community, Enterprise and SpecificType, so a filter left at Any
        /// round-trips as Any.
        /// </summary>
        public const string Default_Filter = "Any";

        #region Private AML Data

        /// <summary>
        /// AML key names. Renaming one changes which stored key is read back, and values already
        /// saved under the old name would then fall back to the reader defaults in
        /// Load(IAmlReader).
        /// </summary>
        private const string PIPStart = "IPSTART";
        private const string PIPEnd = "IPEND";
        private const string PCommunity = "COMMUNITY";
        private const string PEnterprise = "ENTERPRISE";
        private const string PGenericType = "GENERICTYPE";
        private const string PSpecificType = "SPECIFICTYPE";

        private const string POIDStringNotation = "OIDSTRINGNOTATION";
        private const string PTimetickStringNotation = "TIMETICKSTRINGNOTATION";
        private const string PAcceptAuthTrap = "ACCEPTUNAUTHENTICATEDTRAP";

        /// <summary>
        /// These five keys each hold a comma-joined list; position i in every list describes the
        /// same credential.
        /// </summary>
        private const string PUsernames = "USERNAMES";
        private const string PPasswords = "PASSWORDS";
        private const string PPrivacyPasswords = "PRIVACYPASSWORDS";
        private const string PEncryptionAlgorithms = "ENCRYPTIONALGORITHMS";
        private const string PAuthenticationAlgorithm = "AUTHENTICATIONALGORITHM";
        #endregion

        public SNMPBinder()
        {
            // The collection is created once here, and its setter is private and called nowhere
            // else in this class. Both load paths and Save therefore work on this same instance,
            // and UI bound to it sees the added and cleared items.
            this.CredentialBindings = new ObservableCollection<SNMPCredentialBinding>();
        }

        #region Public Properties

        /// <summary>
        /// <para>
        /// Gets or sets value representing the SNMP Agent type - any host or
        /// a specific IP range.
        /// </para>
        /// </summary>
        public SNMPAgent SNMPAgent
        {
            // Not read from storage. It is recomputed from IPStart and IPEnd on every load and
            // save: AnyHost when either bound equals Any, otherwise SpecificHost.
            get { return this.GetValue<SNMPAgent>("SNMPAgent") ; }
            set { this.SetValue("SNMPAgent", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the lower end of the IP address range.
        /// </para>
        /// </summary>
        public string IPStart
        {
            get { return this.GetString("IPStart"); }
            set { this.SetValue("IPStart", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the upper end of the IP address range.
        /// </para>
        /// </summary>
        public string IPEnd
        {
            get { return this.GetString("IPEnd"); }
            set { this.SetValue("IPEnd", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the SNMP community type - any or specific.
        /// </para>
        /// </summary>
        public SNMPCommunity SNMPCommunity
        {
            // During both Save methods, AnyCommunity here forces Community to Any, so a community
            // string typed while this mode is selected is discarded on save.
            get { return this.GetValue<SNMPCommunity>("SNMPCommunity");  }
            set { this.SetValue("SNMPCommunity", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the SNMP community to trigger on.
        /// </para>
        /// </summary>
        public string Community
        {
            get { return this.GetString("Community"); }
            set { this.SetValue("Community", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the SNMP Enterprise OID type - Any OID or 
        /// a specific type.
        /// </para>
        /// </summary>
        public SNMPEnterpriseOID SNMPEnterpriseOID
        {
            // Recomputed from Enterprise on every load and save: AnyEnterpriseOID when Enterprise
            // equals Any.
            get { return this.GetValue<SNMPEnterpriseOID>("SNMPEnterpriseOID"); }
            set { this.SetValue("SNMPEnterpriseOID", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the Enterprise OID to trigger on.
        /// </para>
        /// </summary>
        public string Enterprise
        {
            get { return this.GetString("Enterprise"); }
            set { this.SetValue("Enterprise", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the SNMP generic type.
        /// </para>
        /// </summary>
        public SNMPGenericType GenericType
        {
            get { return this.GetValue<SNMPGenericType>("GenericType"); }
            set { this.SetValue("GenericType", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing SNMP Code type - any or a specific type.
        /// </para>
        /// </summary>
        public SNMPCode SNMPCode
        {
            // Recomputed from SpecificType on every load and save: AnyCode when SpecificType
            // equals Any, otherwise SpecificCode.
            get { return this.GetValue<SNMPCode>("SNMPCode"); }
            set { this.SetValue("SNMPCode", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the SNMP specific type.
        /// </para>
        /// </summary>
        public string SpecificType
        {
            get { return this.GetString("SpecificType"); }
            set { this.SetValue("SpecificType", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing SNMP OID notation for the variable name.
        /// </para>
        /// </summary>
        public bool OIDStringNotation
        {
            get { return this.GetBoolean("OIDStringNotation"); }
            set { this.SetValue("OIDStringNotation", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing SNMP timetick notation for time stamp.
        /// </para>
        /// </summary>
        public bool TimetickStringNotation
        {
            get { return this.GetBoolean("TimetickStringNotation"); }
            set { this.SetValue("TimetickStringNotation", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing SNMP authentication details.
        /// </para>
        /// </summary>
        public bool AcceptUnathenticatedTrap
        {
            get { return this.GetBoolean("AcceptUnathenticatedTrap"); }
            set { this.SetValue("AcceptUnathenticatedTrap", value); }
        }

        /// <summary>
        /// Holds the decrypted credentials. Load(TriggerConstruct) clears and refills it, while the
        /// Save methods read it to build the stored forms.
        /// </summary>
        public ObservableCollection<SNMPCredentialBinding> CredentialBindings
        {
            get
            {
                return this.GetValue<ObservableCollection<SNMPCredentialBinding>>("CredentialBindings");
            }
            private set { this.SetValue("CredentialBindings", value); }
        }

        #endregion

        /// <summary>
        /// <para>
        /// Invoked when this loads data from a TriggerConstruct,
        /// therefore data from the server.
        /// </para>
        /// </summary>
        /// <param name="construct">construct from the server</param>
        public override void Load(TriggerConstruct construct)
        {
            base.Load(construct);

            // The cast throws InvalidCastException for any other construct type, so this binder
            // only accepts SNMP trigger constructs.
            SNMPTriggerConstruct snmp = (SNMPTriggerConstruct)construct;

            this.IPStart = snmp.IPStart;
            this.IPEnd = snmp.IPEnd;

            if (this.IPStart.Equals(SNMPBinder.Default_Filter) ||
                this.IPEnd.Equals(SNMPBinder.Default_Filter))
            {
                this.SNMPAgent = SNMPAgent.AnyHost;
            }
            else
            {
                this.SNMPAgent = SNMPAgent.SpecificHost;
            }

            this.Community = snmp.Community;
            // A community other than the exact, case-sensitive text "Any" counts as a specific
            // community.
            if (this.Community.Equals(SNMPBinder.Default_Filter))
            {
                this.SNMPCommunity = SNMPCommunity.AnyCommunity;
            }
            else
            {
                this.SNMPCommunity = SNMPCommunity.SpecificCommunity;
            }

            this.Enterprise = snmp.Enterprise;
            if (this.Enterprise.Equals(SNMPBinder.Default_Filter))
            {
                this.SNMPEnterpriseOID = SNMPEnterpriseOID.AnyEnterpriseOID;
            }
            else
            {
                this.SNMPEnterpriseOID = SNMPEnterpriseOID.SpecificEnterpriseOID;
            }

            this.GenericType = snmp.GenericType;

            this.SpecificType = snmp.SpecificType;
            if (this.SpecificType.Equals(SNMPBinder.Default_Filter))
            {
                this.SNMPCode = SNMPCode.AnyCode;
            }
            else
            {
                this.SNMPCode = SNMPCode.SpecificCode;
            }

            // Clearing first makes a reload replace the current credentials instead of appending
            // to them.
            this.CredentialBindings.Clear();

            foreach (SNMPCredential cred in snmp.Credentials)
            {
                SNMPCredentialBinding bind = new SNMPCredentialBinding();
                bind.ID = cred.ID;
                bind.User = cred.User;
                // Set to Any first, so if reading the construct's algorithm throws, the empty
                // catch leaves Any in place and the rest of the credential still loads.
                bind.AuthenticationAlgorithm = AuthenticationAlgorithms.Any;
                try
                {
                    bind.AuthenticationAlgorithm = cred.AuthenticationAlgorithm;
                }
                catch { }

                // The construct stores passwords encrypted; they are decrypted here so the binder
                // always holds plain text. Null or empty values skip Decrypt.
                string password = cred.AuthenticationPassword;
                if (!String.IsNullOrEmpty(password))
                {
                    password = Decrypt(password);
                }
                bind.AuthenticationPassword = password;
                bind.EncryptionAlgorithm = cred.EncryptionAlgorithm;

                password = cred.PrivacyPassword;
                if (!String.IsNullOrEmpty(password))
                {
                    password = Decrypt(password);
                }
                bind.PrivacyPassword = password;
                this.CredentialBindings.Add(bind);
            }

            // These three flags are copied straight across, with no sentinel handling.
            this.AcceptUnathenticatedTrap = snmp.AcceptUnathenticatedTrap;
            this.OIDStringNotation = snmp.OIDStringNotation;
            this.TimetickStringNotation = snmp.TimetickStringNotation;
        }

        /// <summary>
        /// <para>
        /// Invoked when this saves data to the TriggerConstruct,
        /// therefore to the server.
        /// </para>
        /// </summary>
        /// <param name="construct">construct to the server</param>
        public override void Save(TriggerConstruct construct)
        {
            base.Save(construct);

            SNMPTriggerConstruct snmp = (SNMPTriggerConstruct)construct;

            snmp.IPEnd = this.IPEnd;
            snmp.IPStart = this.IPStart;

            // Save also updates the binder's own mode properties, so after a save they reflect the
            // strings written out, even if the UI had set them differently.
            if (this.IPStart.Equals(SNMPBinder.Default_Filter) ||
              this.IPEnd.Equals(SNMPBinder.Default_Filter))
            {
                this.SNMPAgent = SNMPAgent.AnyHost;
            }
            else
            {
                this.SNMPAgent = SNMPAgent.SpecificHost;
            }

            // Either signal selects Any. For example, Community "public" with SNMPCommunity
            // AnyCommunity saves "Any" and rewrites Community to "Any"; "public" with
            // SpecificCommunity saves "public".
            if (this.Community.Equals(SNMPBinder.Default_Filter) ||
                this.SNMPCommunity == SNMPCommunity.AnyCommunity)
            {
                this.Community = SNMPBinder.Default_Filter;
                this.SNMPCommunity = SNMPCommunity.AnyCommunity;
            }
            else
            {
                this.SNMPCommunity = SNMPCommunity.SpecificCommunity;
            }
            snmp.Community = this.Community;

            snmp.Enterprise = this.Enterprise;
            if (this.Enterprise.Equals(SNMPBinder.Default_Filter))
            {
                this.SNMPEnterpriseOID = SNMPEnterpriseOID.AnyEnterpriseOID;
            }
            else
            {
                this.SNMPEnterpriseOID = SNMPEnterpriseOID.SpecificEnterpriseOID;
            }

            snmp.GenericType = this.GenericType;

            snmp.SpecificType = this.SpecificType;
            if (this.SpecificType.Equals(SNMPBinder.Default_Filter))
            {
                this.SNMPCode = SNMPCode.AnyCode;
            }
            else
            {
                this.SNMPCode = SNMPCode.SpecificCode;
            }

            // A fresh list replaces the construct's earlier credentials, so a binding removed in
            // the UI does not survive the save.
            snmp.Credentials = new System.Collections.ArrayList();
            foreach (SNMPCredentialBinding bin in this.CredentialBindings)
            {
                SNMPCredential cred = new SNMPCredential();
                cred.User = bin.User;
                cred.AuthenticationAlgorithm = bin.AuthenticationAlgorithm;
                cred.AuthenticationPassword = bin.AuthenticationPassword;

                string password = bin.AuthenticationPassword;
                if (!String.IsNullOrEmpty(password))
                {
                    // Only the copy sent to the construct is encrypted; the binding keeps the
                    // plain text, so saving twice does not encrypt twice.
                    password = Encrypt(password);
                }
                cred.AuthenticationPassword = password;
                cred.EncryptionAlgorithm = bin.EncryptionAlgorithm;

                cred.PrivacyPassword = bin.PrivacyPassword;

                password = bin.PrivacyPassword;
                if (!String.IsNullOrEmpty(password))
                {
                    password = Encrypt(password);
                }
                cred.PrivacyPassword = password;

                snmp.Credentials.Add(cred);
            }

            snmp.AcceptUnathenticatedTrap = this.AcceptUnathenticatedTrap;
            snmp.OIDStringNotation = this.OIDStringNotation;
            snmp.TimetickStringNotation = this.TimetickStringNotation;
        }

        /// <summary>
        /// <para>
        /// Invoked when this loads data from
        /// the file stream.
        /// </para>
        /// </summary>
        /// <param name="aml">reader for the stream</param>
        public override void Load(IAmlReader aml)
        {
            base.Load(aml);

            // Missing keys read as Any, matching the defaults used in Save(IAmlWriter), so an
            // unrestricted range written as default comes back unrestricted.
            this.IPStart = aml.GetStringDefault(PIPStart, SNMPBinder.Default_Filter);
            this.IPEnd = aml.GetStringDefault(PIPEnd, SNMPBinder.Default_Filter);

            if (this.IPStart.Equals(SNMPBinder.Default_Filter) ||
                this.IPEnd.Equals(SNMPBinder.Default_Filter))
            {
                this.SNMPAgent = SNMPAgent.AnyHost;
            }
            else
            {
                this.SNMPAgent = SNMPAgent.SpecificHost;
            }

            this.Community = aml.GetStringDefault(PCommunity, SNMPBinder.Default_Filter);
            if (this.Community.Equals(SNMPBinder.Default_Filter))
            {
                this.SNMPCommunity = SNMPCommunity.AnyCommunity;
            }
            else
            {
                this.SNMPCommunity = SNMPCommunity.SpecificCommunity;
            }

            this.Enterprise = aml.GetStringDefault(PEnterprise, SNMPBinder.Default_Filter);
            if (this.Enterprise.Equals(SNMPBinder.Default_Filter))
            {
                this.SNMPEnterpriseOID = SNMPEnterpriseOID.AnyEnterpriseOID;
            }
            else
            {
                this.SNMPEnterpriseOID = SNMPEnterpriseOID.SpecificEnterpriseOID;
            }

            // With no stored value the generic type falls back to AnyType, which is also the value
            // Save(IAmlWriter) leaves unwritten.
            this.GenericType = aml.GetEnumDefault<SNMPGenericType>
                (PGenericType, SNMPGenericType.AnyType);

            this.SpecificType = aml.GetStringDefault (PSpecificType, SNMPBinder.Default_Filter);
            if (this.SpecificType.Equals(SNMPBinder.Default_Filter))
            {
                this.SNMPCode = SNMPCode.AnyCode;
            }
            else
            {
                this.SNMPCode = SNMPCode.SpecificCode;
            }

            // Absent keys read as empty strings, and an empty user list produces no credentials at
            // all.
            string usernames = aml.GetStringDefault(PUsernames, String.Empty);
            string passwords = aml.GetStringDefault(PPasswords, String.Empty);
            string privacyPasswords = aml.GetStringDefault(PPrivacyPasswords, String.Empty);
            string encryptionAlgorithms = aml.GetStringDefault(PEncryptionAlgorithms, String.Empty);
            string authenticationAlgorithms = aml.GetStringDefault(PAuthenticationAlgorithm, String.Empty);

            List<string> listUser = new List<string>();
            List<string> listPass = new List<string>();
            List<string> listPrivPass = new List<string>();
            List<string> listEncrAlg = new List<string>();
            List<string> listAuthAlg = new List<string>();

            // The emptiness check matters because "".Split(',') returns one empty element, which
            // would otherwise create a credential with a blank user.
            if (!String.IsNullOrEmpty(usernames))
                listUser.AddRange(usernames.Split(','));

            if (!String.IsNullOrEmpty(passwords))
                listPass.AddRange(passwords.Split(','));

            if (!String.IsNullOrEmpty(privacyPasswords))
                listPrivPass.AddRange(privacyPasswords.Split(','));

            if (!String.IsNullOrEmpty(encryptionAlgorithms))
                listEncrAlg.AddRange(encryptionAlgorithms.Split(','));

            if (!String.IsNullOrEmpty(authenticationAlgorithms))
                listAuthAlg.AddRange(authenticationAlgorithms.Split(','));

            // The user list sets the credential count. A shorter password list yields empty
            // passwords for the later users; for example, users "a,b" with passwords "x" give b an
            // empty authentication password.
            for (int i = 0; i < listUser.Count; ++i)
            {
                SNMPCredentialBinding bind = new SNMPCredentialBinding();
                bind.User = listUser[i];
                string password = i < listPass.Count ? listPass[i] : String.Empty;
                if (!String.IsNullOrEmpty(password))
                {
                    password = Decrypt(password);
                }
                bind.AuthenticationPassword = password;
                bind.AuthenticationAlgorithm = AuthenticationAlgorithms.Any;
                // Any is preset because indexing past the end of a shorter algorithm list throws,
                // and the empty catch then leaves Any in place.
                try
                {
                    // Lower-casing makes the match case-insensitive, so "MD5" and "md5" both map
                    // to MD5. Any text not listed, including an empty entry, gives Any.
                    switch (listAuthAlg[i].ToLower())
                    {
                        case "md5":
                            bind.AuthenticationAlgorithm = AuthenticationAlgorithms.MD5;
                            break;
                        case "hmac-sha":
                            bind.AuthenticationAlgorithm = AuthenticationAlgorithms.SHA;
                            break;
                        case "hmac-sha-2":
                            bind.AuthenticationAlgorithm = AuthenticationAlgorithms.SHA2;
                            break;
                        default:
                            bind.AuthenticationAlgorithm = AuthenticationAlgorithms.Any;
                            break;
                    }
                }
                catch { }

                // Privacy passwords follow the same rule as authentication passwords: a missing or
                // empty entry stays empty, otherwise it is decrypted.
                password = i < listPrivPass.Count ? listPrivPass[i] : String.Empty;
                if (!String.IsNullOrEmpty(password))
                {
                    password = Decrypt(password);
                }
                bind.PrivacyPassword = password;
                bind.EncryptionAlgorithm = EncryptionAlgorithms.NoEncryption;
                // Matching is again case-insensitive. Any unrecognised or empty entry, such as the
                // one written for a credential with no encryption, gives NoEncryption.
                switch (listEncrAlg[i].ToLower())
                {
                    case "aes":
                        bind.EncryptionAlgorithm = EncryptionAlgorithms.AES;
                        break;
                    case "des":
                        bind.EncryptionAlgorithm = EncryptionAlgorithms.DES;
                        break;
                    case "3des":
                        bind.EncryptionAlgorithm = EncryptionAlgorithms.TripleDES;
                        break;
                    case "aes192":
                        bind.EncryptionAlgorithm = EncryptionAlgorithms.AES192;
                        break;
                    case "aes256":
                        bind.EncryptionAlgorithm = EncryptionAlgorithms.AES256;
                        break;
                    default:
                        bind.EncryptionAlgorithm = EncryptionAlgorithms.NoEncryption;
                        break;
                }
                this.CredentialBindings.Add(bind);
            }

            // The defaults here (false, true, true) are the values Save(IAmlWriter) leaves
            // unwritten, so a flag that was never written reads back as its default.
            this.AcceptUnathenticatedTrap = aml.GetBooleanDefault(PAcceptAuthTrap, false);
            this.TimetickStringNotation = aml.GetBooleanDefault(PTimetickStringNotation, true);
            this.OIDStringNotation = aml.GetBooleanDefault(POIDStringNotation, true);
        }

        /// <summary>
        /// <para>
        /// Invoked when this writes data to the file stream.
        /// </para>
        /// </summary>
        /// <param name="aml">writer for the stream</param>
        public override void Save(IAmlWriter aml)
        {
            base.Save(aml);

            // Uses the same Any default as Load(IAmlReader), so both directions agree on what an
            // unrestricted bound looks like.
            aml.SetStringDefault(PIPStart, this.IPStart, SNMPBinder.Default_Filter);
            aml.SetStringDefault(PIPEnd, this.IPEnd, SNMPBinder.Default_Filter);
            if (this.IPStart.Equals(SNMPBinder.Default_Filter) ||
                this.IPEnd.Equals(SNMPBinder.Default_Filter))
            {
                this.SNMPAgent = SNMPAgent.AnyHost;
            }
            else
            {
                this.SNMPAgent = SNMPAgent.SpecificHost;
            }

            // Same community normalisation as the construct save: AnyCommunity or the text Any
            // writes Any and rewrites the binder's Community to Any.
            if (this.Community.Equals(SNMPBinder.Default_Filter) ||
                this.SNMPCommunity == SNMPCommunity.AnyCommunity)
            {
                this.Community = SNMPBinder.Default_Filter;
                this.SNMPCommunity = SNMPCommunity.AnyCommunity;
            }
            else
            {
                this.SNMPCommunity = SNMPCommunity.SpecificCommunity;
            }
            aml.SetStringDefault(PCommunity, this.Community, SNMPBinder.Default_Filter);

            aml.SetStringDefault(PEnterprise, this.Enterprise, SNMPBinder.Default_Filter);
            if (this.Enterprise.Equals(SNMPBinder.Default_Filter))
            {
                this.SNMPEnterpriseOID = SNMPEnterpriseOID.AnyEnterpriseOID;
            }
            else
            {
                this.SNMPEnterpriseOID = SNMPEnterpriseOID.SpecificEnterpriseOID;
            }

            // Written as the lower-case enum name only when it is not AnyType. An absent key reads
            // back as AnyType.
            if (this.GenericType != SNMPGenericType.AnyType)
                aml.SetString(PGenericType, this.GenericType.ToString().ToLower(), false);

            // SpecificType is stored only for EnterpriseSpecific traps. For any other generic type
            // it is not written, so on reload it becomes Any and SNMPCode becomes AnyCode.
            if (this.GenericType == SNMPGenericType.EnterpriseSpecific)
                aml.SetStringDefault(PSpecificType, this.SpecificType, SNMPBinder.Default_Filter);

            if (this.SpecificType.Equals(SNMPBinder.Default_Filter))
            {
                this.SNMPCode = SNMPCode.AnyCode;
            }
            else
            {
                this.SNMPCode = SNMPCode.SpecificCode;
            }
            
            // Written only when the flag differs from the reader default of true.
            if (!this.TimetickStringNotation)
                aml.SetString(PTimetickStringNotation, "NO", false);

            if (!this.OIDStringNotation)
                aml.SetString(POIDStringNotation, "NO", false);

            // Written only when the flag differs from the reader default of false.
            if (this.AcceptUnathenticatedTrap)
                aml.SetString(PAcceptAuthTrap, "YES", false);


            // One list per AML key. Each credential adds exactly one entry to every list, even
            // when a value is empty, so the positions stay aligned for Load(IAmlReader).
            List<string> listUser = new List<string>();
            List<string> listPass = new List<string>();
            List<string> listPrivPass = new List<string>();
            List<string> listEncrAlg = new List<string>();
            List<string> listAuthAlg = new List<string>();

            foreach (SNMPCredentialBinding cred in this.CredentialBindings)
            {
                listUser.Add(cred.User);
                string password = cred.AuthenticationPassword;
                if (!String.IsNullOrEmpty(password))
                {
                    password = Encrypt(password);
                }
                // An empty password still adds an entry, keeping later credentials aligned. For
                // example, credentials with password x and with none join to "enc(x)," and split
                // back into two entries, the second empty.
                listPass.Add(password);
                // Stores a text form of the algorithm; Load(IAmlReader) lower-cases each entry and
                // recognises md5, hmac-sha and hmac-sha-2, mapping anything else to Any.
                listAuthAlg.Add(EnumExtension.GetParameter(cred.AuthenticationAlgorithm));

                password = cred.PrivacyPassword;
                if (!String.IsNullOrEmpty(password))
                {
                    password = Encrypt(password);
                }
                listPrivPass.Add(password);
                listEncrAlg.Add(EnumExtension.GetParameter(cred.EncryptionAlgorithm));
            }

            // With no credentials all five keys are left out, and Load(IAmlReader) then reads
            // empty strings and creates none.
            if (this.CredentialBindings.Count > 0)
            {
                aml.SetString(PUsernames, String.Join(",", listUser.ToArray()), false);
                aml.SetString(PPasswords, String.Join(",", listPass.ToArray()), false);
                aml.SetString(PPrivacyPasswords, String.Join(",", listPrivPass.ToArray()), false);
                aml.SetString(PEncryptionAlgorithms, String.Join(",", listEncrAlg.ToArray()), false);
                aml.SetString(PAuthenticationAlgorithm, String.Join(",", listAuthAlg.ToArray()), false);
            }
        }
    }
}
