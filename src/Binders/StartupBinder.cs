/*
 * Binds a startup trigger between a StartupTriggerConstruct or AML markup and the binder. The
 * trigger fires on task service startup, on any user's login, or on specific users' logins. The
 * users are kept as one semicolon-separated string in Users, and UserList splits it back into
 * names. Task service startup is chosen only when Suite is HostSuite.TaskService; otherwise both
 * Load paths pick a login type.
 */
using System.Linq;
using System.Collections.Generic;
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
    public class StartupBinder : GenericBinder
    {
        #region PROPERTIES
        private const string PServiceStarts    =   "SERVICESTARTS";
        private const string PUsers            =   "USERS";

        /// <summary>
        /// DServiceStarts is true, so markup without SERVICESTARTS loads as task service startup
        /// when the suite allows it.
        /// </summary>
        private const bool   DServiceStarts    =   true;
        private const string DUsers            =   "";

        public  StartupTriggerType  StartupType
        {
            get{return GetValue<StartupTriggerType>("StartupType");}
            set{SetValue("StartupType",value); }
        }

        public  string              Users
        {
            get{return GetString("Users");}
            set{SetValue("Users",value);}
        }

        public  string[]            UserList
        {
            // Splits Users on ';'. For example, "a;b" gives two entries and a null Users gives an
            // empty array, while an empty string gives one empty entry.
            get{return (Users == null) ? new String[0] : Users.Split(';');}
        }

        #endregion
        #region ADL
        public override void Load(TriggerConstruct construct)
        {
            base.Load(construct);
            
            var args                    =   (StartupTriggerConstruct)construct;
            
            // Outside the task service suite, the construct's own ServiceStarts flag is cleared.
            // This Load therefore changes the construct, and the choice below falls to a login
            // type.
            if(Suite != HostSuite.TaskService)
            {
                args.ServiceStarts      =   false;
            }
            
            
            if(args.ServiceStarts)
            {
                StartupType             =   StartupTriggerType.TaskServiceStartup;
            }
            else
            {
                // An empty user list means any user's login. Otherwise the list is joined, so
                // entries a and b become "a;b".
                if(args.User.Count < 1)
                {
                    StartupType         =   StartupTriggerType.AnyUserLogin;
                }
                else
                {
                    StartupType         =   StartupTriggerType.SpecificUserLogin;

                    if(args.User != null)
                    {
                        string[]   users   =   args.User.ToArray(typeof(string)) as string[];
                        Users           =   string.Join(";",users);       
                    }
                }
            }
            

        }
        public override void Save(TriggerConstruct construct)
        {
            base.Save(construct);
            
            var args                    =   (StartupTriggerConstruct)construct;

            args.ServiceStarts          =   StartupType == StartupTriggerType.TaskServiceStartup;
            
            // For login types the construct's user list is cleared and refilled, so an any-user
            // trigger saves an empty list. Task service startup leaves the list untouched.
            if(StartupType != StartupTriggerType.TaskServiceStartup)
            {
                args.User.Clear();
                
                if(Users != null && StartupType == StartupTriggerType.SpecificUserLogin)
                {
                    args.User.AddRange(UserList);
                }
            }
            
        }
        #endregion
        #region AML
        public override void Load(IAmlReader aml)
        {
            base.Load(aml);

            // Task service startup needs both the flag, which counts as true when absent, and the
            // task service suite. Otherwise an empty or missing USERS picks any-user login.
            if(aml.GetBooleanDefault(PServiceStarts, DServiceStarts) && Suite == HostSuite.TaskService)
            {
                StartupType             =   StartupTriggerType.TaskServiceStartup;
            }
            else
            {
                string                  users       =   aml.GetStringDefault(PUsers, DUsers);

                if(string.IsNullOrEmpty(users))
                {
                    StartupType         =   StartupTriggerType.AnyUserLogin;
                }
                else
                {
                    StartupType         =   StartupTriggerType.SpecificUserLogin;
                    Users               =   users;
                }
            }
        }

        public override void Save(IAmlWriter aml)
        {
            base.Save(aml);

            // The flag is passed to the default-aware setter with true as its default. USERS is
            // written only for specific-user logins.
            aml.SetBooleanDefault(PServiceStarts, StartupType==StartupTriggerType.TaskServiceStartup ,true);
            if(StartupType == StartupTriggerType.SpecificUserLogin)
                aml.SetString(PUsers, Users, true);
        }
        #endregion
    }
}
