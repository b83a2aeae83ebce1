/*
 * Binds a key trigger between a KeyTriggerConstruct or AML markup and the binder. The trigger is
 * either a hot key or an auto-keys sequence and may be tied to a named process. SequenceType
 * decides which key fields matter: HotKey pairs with PassthroughHotKey, AutoKeys pairs with
 * EraseText, and both store their keys in the single KEYS value. IsProcessRequired is not stored
 * itself. It is inferred on load from whether a process name is present, and on save it decides
 * whether the process and focus settings are written. Both Load paths set IgnoreExistingCondition
 * to false.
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
    public class KeyEventBinder : GenericBinder
    {
        #region PROPS
        /// <summary>
        /// Markup attribute names. KEYS holds either the hot key or the auto keys, depending on
        /// KEYTYPE.
        /// </summary>
        private const   string  PKeyType                =   "KEYTYPE";
        private const   string  PKeys                   =   "KEYS";
        private const   string  PEraseText              =   "ERASETEXT";
        private const   string  PPassthrough            =   "PASSTHROUGH";
        private const   string  PProcess                =   "PROCESS";
        private const   string  PForeground             =   "FOREGROUND";
        
        /// <summary>
        /// Defaults for absent markup attributes. DHotKey is used only when a hot-key trigger has
        /// no KEYS attribute.
        /// </summary>
        private const   string  DHotKey                 =   "Alt + A";
        private const   bool    DEraseText              =   true;
        private const   bool    DPassthrough            =   true;
        private const   bool    DForeground             =   false;
        
        public  KeySequenceType SequenceType
        {
            get{return GetValue<KeySequenceType>("SequenceType");}
            set{SetValue("SequenceType",value);}
        }

        public  string  HotKey
        {
            get{return GetString("HotKey");}
            set{SetValue("HotKey",value);}   
        }
        
        public bool     PassthroughHotKey
        {
            get{return GetBoolean("PassthroughHotKey");}
            set{SetValue("PassthroughHotKey",value);}
        }

        public string   AutoKeys
        {
            get{return GetString("AutoKeys");}
            set{SetValue("AutoKeys",value);}
        }
        
        public bool     EraseText
        {
            get{return GetBoolean("EraseText");}
            set{SetValue("EraseText",value);}
        }

        /// <summary>
        /// Derived on load rather than read from storage. It is true when the construct's process
        /// is non-empty or when the markup has a PROCESS attribute.
        /// </summary>
        public bool   IsProcessRequired
        {
            get{return GetBoolean("IsProcessRequired");}
            set{SetValue("IsProcessRequired",value);}
        }

        public string   ProcessName
        {
            get{return GetString("ProcessName");}
            set{SetValue("ProcessName",value);}
        }
        
        public bool     IsFocusRequired
        {
            get{return GetBoolean("IsFocusRequired");}
            set{SetValue("IsFocusRequired",value);}
        }
        #endregion
        #region ADL
        public override void Load(TriggerConstruct construct)
        {
            base.Load(construct);
            
            KeyTriggerConstruct     x       =   (KeyTriggerConstruct)construct;

            SequenceType                    =   x.KeyType;


            // Only the branch for the current sequence type is loaded, so the other type's fields
            // keep whatever values they already had.
            if(SequenceType == KeySequenceType.HotKey)
            {
                HotKey                      =   x.Keys;
                PassthroughHotKey           =   x.PassThrough;
            }
            else
            if(SequenceType == KeySequenceType.AutoKeys)
            {
                AutoKeys                    =   x.Keys;
                EraseText                   =   x.EraseText;
            }

            // A null or empty process name means there is no process restriction, and ProcessName
            // and IsFocusRequired are then left unchanged.
            IsProcessRequired               =   !string.IsNullOrEmpty(x.Process);
            
            if(IsProcessRequired)
            {
                ProcessName                     =   x.Process;
                IsFocusRequired                 =   x.Foreground;
            }

            IgnoreExistingCondition =   false;
        }
        public override void Save(TriggerConstruct construct)
        {
            base.Save(construct);

            KeyTriggerConstruct     x   =   (KeyTriggerConstruct)construct;

            x.KeyType                   =   SequenceType;

            if(SequenceType == KeySequenceType.HotKey)
            {
                x.Keys                  =   HotKey;
                x.PassThrough           =   PassthroughHotKey;
            }
            else
            if(SequenceType == KeySequenceType.AutoKeys)
            {
                x.Keys                  =   AutoKeys;
                x.EraseText             =   EraseText;
            }

            // Without a process restriction, the construct's process is set to empty and
            // foreground to false, so a later Load sees IsProcessRequired as false.
            if(IsProcessRequired)
            {
                x.Process               =   ProcessName;
                x.Foreground            =   IsFocusRequired;
            }
            else
            {
                x.Process               =   string.Empty;
                x.Foreground            =   false;
            }
        }
        #endregion
        #region AML

        public override void Load(IAmlReader aml)
        {
            base.Load(aml);

            // EraseText and PassthroughHotKey are read whatever the sequence type, and each falls
            // back to true. KEYS is read only for the active type.
            SequenceType            =   aml.GetEnumDefault(PKeyType, KeySequenceType.HotKey);
            EraseText               =   aml.GetBooleanDefault(PEraseText, DEraseText);
            PassthroughHotKey       =   aml.GetBooleanDefault(PPassthrough, DPassthrough);


            
            if(SequenceType == KeySequenceType.HotKey)
            {
                HotKey                      =   aml.GetStringDefault(PKeys, DHotKey);
            }
            else
            if(SequenceType == KeySequenceType.AutoKeys)
            {
                // Unlike the hot-key branch, auto keys have no default, so their value comes
                // straight from GetString.
                AutoKeys                    =   aml.GetString(PKeys);
            }
            
            // The PROCESS attribute alone turns the restriction on. For example, markup with
            // PROCESS but no FOREGROUND gives IsFocusRequired false.
            IsProcessRequired               =   aml.Has(PProcess);
            
            
            if(IsProcessRequired)
            {
                ProcessName                 =   aml.GetString(PProcess);
                IsFocusRequired             =   aml.GetBooleanDefault(PForeground, DForeground);
            }
            
            IgnoreExistingCondition         =   false;
        }

        public override void Save(IAmlWriter aml)
        {
            base.Save(aml);

            aml.SetEnumDefault(PKeyType, SequenceType, KeySequenceType.HotKey);
            
            if(SequenceType == KeySequenceType.HotKey)
            {
                aml.SetString(PKeys, HotKey, true);
                aml.SetBooleanDefault(PPassthrough, PassthroughHotKey,DPassthrough);
            }
            else
            if(SequenceType == KeySequenceType.AutoKeys)
            {
                aml.SetString(PKeys, AutoKeys, true);
                aml.SetBooleanDefault(PEraseText, EraseText, DEraseText);
            }
            
            
            // Process attributes are written only when the restriction is on. Leaving them out is
            // what makes the next Load set IsProcessRequired to false.
            if(IsProcessRequired)
            {
                aml.SetString(PProcess, ProcessName, true);
                aml.SetBooleanDefault(PForeground, IsFocusRequired,DForeground);
            }
        }

        #endregion
    }
}
