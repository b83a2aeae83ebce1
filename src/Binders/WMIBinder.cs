/*
 * Binds a WMI trigger's connection and query settings between a WMITriggerConstruct or AML markup
 * and the binder. On load, the stored machine name and user name set three derived switches: a
 * non-blank machine sets UseRemote and clears UseLocal, and a non-blank user name sets
 * UseSpecifiedUser. On save, those switches decide what is written, so a local setup or one
 * without a specified user clears or leaves out the machine, user name and password. A non-empty
 * password passes through Decrypt on load and through Encrypt on save.
 */
using AMA = AutoMate.Accessibility;
using AutoMate.Constructs;
using AutoMate.Constructs.v11;
using AutoMate.Triggers.Stock;
using AutoMate.Triggers.Stock.Binders;
using Guid = System.Guid;
using System;
using D = System.Diagnostics.Debug;


namespace AutoMate.Triggers.Stock.Binders
{
    /// <summary>
    /// Binds all WMI Trigger - related data to a collection of binding controls
    /// </summary>
    public class WMIBinder : GenericBinder
    {
        #region PROPERTIES
        /// <summary>
        /// Markup attribute names used by the AML Load and Save.
        /// </summary>
        private const string PMachine               =   "MACHINENAME";
        private const string PNamespace             =   "NAMESPACE";
        private const string PUsername              =   "USERNAME";
        private const string PPassword              =   "PASSWORD";
        private const string PQuery                 =   "WQLQUERY";
        private const string PInterval              =   "INTERVALINSECONDS";
    
        public string   Machine
        {
            get{return GetString("Machine");}
            set{SetValue("Machine", value);}
        }
    
        public string   Namespace
        {
            get{return GetString("Namespace");}
            set{SetValue("Namespace", value);}
        }
        
        public string   Username
        {
            get{return GetString("Username");}
            set{SetValue("Username",value);}
        }
    
        public string   Password
        {
            get{return GetString("Password");}
            set{SetValue("Password",value);}
        }
    
        public string   Query
        {
            get{return GetString("Query");}
            set{SetValue("Query",value);}
        }
        
        public int      Interval
        {
            get{return GetInteger("Interval");}
            set{SetValue("Interval",value);}
        }
    
        /// <summary>
        /// UseLocal and UseRemote are set together on load as opposites, based on whether Machine
        /// is blank.
        /// </summary>
        public bool    UseLocal
        {
            get{return GetBoolean("UseLocal");}
            set{SetValue("UseLocal", value);}
        }
    
        public bool    UseRemote
        {
            get{return GetBoolean("UseRemote");}
            set{SetValue("UseRemote", value);}
        }
       
        public bool     UseSpecifiedUser
        {
            get{return GetBoolean("UseSpecifiedUser");}
            set{SetValue("UseSpecifiedUser", value);}
        }
        #endregion
        #region ADL
        
        public override void Load(TriggerConstruct construct)
        {
            base.Load(construct);
            
            var t                   =   (WMITriggerConstruct)construct;
            
            Machine                 =   t.MachineName;
            Namespace               =   t.Namespace;
    
            Username                =   t.Username;
            
            // A null or empty password skips Decrypt and is stored as it is.
            string  pwd             =   t.Password;
            if(!string.IsNullOrEmpty(pwd))
            {
                pwd                 =   Decrypt(pwd);
            }
            Password                =   pwd;
            
            Query                   =   t.WQLQuery;
            Interval                =   t.IntervalInSeconds;
    
            // Whitespace counts as blank. For example, a machine name of " " gives UseLocal true
            // and UseRemote false.
            UseRemote               =   !string.IsNullOrWhiteSpace(Machine);
            UseLocal                =   string.IsNullOrWhiteSpace(Machine);
            UseSpecifiedUser        =   !string.IsNullOrWhiteSpace(Username);
    
            // A blank namespace is replaced after the switches are set, so after Load the binder
            // holds a non-blank namespace, and Save writes that value back.
            if(string.IsNullOrWhiteSpace(Namespace))Namespace = "root\\CIMV2";

        }
    
        public override void Save(TriggerConstruct construct)
        {
            base.Save(construct);
    
            WMITriggerConstruct     t   =   (WMITriggerConstruct)construct;
            
            // A local setup stores a null machine name even if Machine still holds text, so a
            // later Load sets UseLocal.
            if(UseRemote)
            {
                t.MachineName           =   Machine;
            }
            else
                t.MachineName           =   null;
            
            t.Namespace                 =   Namespace;
    
            // Without a specified user, both user name and password are set to null on the
            // construct. Otherwise an empty password is stored as given and any other password is
            // encrypted.
            if(UseSpecifiedUser)
            {
                t.Username              =   Username;
                
                string  pwd             =   Password;
                if(!string.IsNullOrEmpty(pwd))
                {
                    pwd                 =   Encrypt(pwd);
                }
                t.Password              =   pwd;
    
            }
            else
            {
                t.Username              =   null;
                t.Password              =   null;
            }
            
            t.WQLQuery                  =   Query;
            t.IntervalInSeconds         =   Interval;
        }

        #endregion
        #region AML
        public override void Load(IAmlReader aml)
        {
            base.Load(aml);
            
            // Absent attributes read as empty strings, which the blank checks below treat as not
            // set.
            Machine    = aml.GetStringDefault(PMachine,string.Empty);
            Namespace  = aml.GetStringDefault(PNamespace, string.Empty);

            Username   = aml.GetStringDefault(PUsername,string.Empty);
            
            string  pwd                    =   aml.GetStringDefault(PPassword,string.Empty);
            if(!string.IsNullOrEmpty(pwd))
            {
                pwd                 =   Decrypt(pwd);
            }
            Password                =   pwd;
            
            
            // The query has no default. The interval defaults to 1 when INTERVALINSECONDS is
            // missing.
            Query                      = aml.GetString(PQuery);
            Interval                   = aml.GetIntegerDefault(PInterval, 1);

            UseRemote                  = !string.IsNullOrWhiteSpace(Machine);
            UseLocal                   = string.IsNullOrWhiteSpace(Machine);
            UseSpecifiedUser           = !string.IsNullOrWhiteSpace(Username);

            if(string.IsNullOrWhiteSpace(Namespace))Namespace = "root\\CIMV2";

        }
    
    
        public override void Save(IAmlWriter aml)
        {
            base.Save(aml);
            
            // The machine, user name and password attributes are written only when their switch is
            // on. Leaving them out is what makes the next Load report local use and no specified
            // user.
            if(UseRemote)
            {
                aml.SetString(PMachine,Machine,false);
            }

            if(UseSpecifiedUser)
            {
                aml.SetString(PUsername,Username,false);

                string  pwd             =   Password;
                if(!string.IsNullOrEmpty(pwd))
                {
                    pwd                 =   Encrypt(pwd);
                }
                aml.SetString(PPassword, pwd, false);

            }
            
            // Namespace, query and interval are written whatever the switches are. The interval
            // goes through the default-aware setter with 1 as its default.
            aml.SetString(PNamespace,Namespace,false);
            aml.SetString(PQuery, Query, false);
            aml.SetIntegerDefault(PInterval, Interval, 1);

        }
        #endregion
    }
}
