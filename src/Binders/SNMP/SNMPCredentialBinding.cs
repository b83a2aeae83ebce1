/*
 * Holds one SNMP credential (identifier, user, authentication and privacy passwords, and the
 * chosen authentication and encryption algorithms) as a serializable object that tells listeners
 * about edits. Each property setter stores the value and then raises PropertyChanged with that
 * property's name. The event field is left out of serialization and starts with an empty handler.
 */
using System;
using System.ComponentModel;

namespace AutoMate.Triggers.Stock.Binders.SNMP
{
	/// <summary>
	/// Implements the the snmp trigger credential settings
	/// </summary>
    [System.Serializable]
    public class SNMPCredentialBinding : INotifyPropertyChanged
    {
        private string _ID;
		/// <summary>
		/// credential identifier
		/// </summary>
		public string ID
        {
                    get { return _ID; }
            // The event is raised on every assignment, even when the new value equals the old one,
            // so listeners see each write.
            set { _ID = value; RaisePropertyChanged("ID"); }
        }

        private string _AuthenticationPassword;
        public string AuthenticationPassword
        {
                    get { return _AuthenticationPassword; }
            set { _AuthenticationPassword = value; RaisePropertyChanged("AuthenticationPassword"); }
        }

        private AuthenticationAlgorithms _AuthenticationAlgorithm;
        public AuthenticationAlgorithms AuthenticationAlgorithm
        {
                    get { return _AuthenticationAlgorithm; }
            set { _AuthenticationAlgorithm = value; RaisePropertyChanged("AuthenticationAlgorithm"); }
        }

        private EncryptionAlgorithms _EncryptionAlgorithm;
        public EncryptionAlgorithms EncryptionAlgorithm
        {
                    get { return _EncryptionAlgorithm; }
            set { _EncryptionAlgorithm = value; RaisePropertyChanged("EncryptionAlgorithm"); }
        }

        private string _PrivacyPassword;
        public string PrivacyPassword
        {
                    get { return _PrivacyPassword; }
            set { _PrivacyPassword = value; RaisePropertyChanged("PrivacyPassword"); }
        }
        
        private string _User;
        public string User
        {
                    get { return _User; }
            set { _User = value; RaisePropertyChanged("User"); }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // This check still matters despite the empty-delegate initializer: the event field is
            // NonSerialized, and field initializers do not run when the object is rebuilt by
            // deserialization. A deserialized instance can therefore have a null event until
            // someone subscribes.
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

	    /// <summary>
	    /// property changes fire this event
	    /// </summary>
	    [field: NonSerialized]
	    public event PropertyChangedEventHandler PropertyChanged = delegate
	    {
	    };
    }
}
