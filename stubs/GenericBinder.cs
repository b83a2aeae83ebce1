// Stands in for the host: the binder base that keeps a trigger's settings by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using AutoMate.Constructs.v11;
using AutoMate.Utilities.v11;

namespace AutoMate.Triggers
{
    /// <summary>
    /// What the host holds a trigger's binder by: it loads the settings from markup or from the
    /// stored construct and saves them back.
    /// </summary>
    public interface IBinder
    {
        void Load(TriggerConstruct construct);
        void Save(TriggerConstruct construct);
        void Load(IAmlReader aml);
        void Save(IAmlWriter aml);
    }

    public class GenericBinder : IBinder
    {
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("stand-in binder key"));

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public bool IgnoreExistingCondition
        {
            get { return GetBoolean(); }
            set { SetValue(value); }
        }

        public HostSuite Suite
        {
            get { return Library.Installed; }
        }

        public virtual void Load(TriggerConstruct construct)
        {
        }

        public virtual void Save(TriggerConstruct construct)
        {
        }

        public virtual void Load(IAmlReader aml)
        {
        }

        public virtual void Save(IAmlWriter aml)
        {
        }

        /// <summary>
        /// A value never set reads as its type's default.
        /// </summary>
        protected T GetValue<T>([CallerMemberName] string key = null)
        {
            object value;
            return values.TryGetValue(key, out value) ? (T)value : default(T);
        }

        protected string GetString([CallerMemberName] string key = null)
        {
            return GetValue<string>(key);
        }

        protected bool GetBoolean([CallerMemberName] string key = null)
        {
            return GetValue<bool>(key);
        }

        protected int GetInteger([CallerMemberName] string key = null)
        {
            return GetValue<int>(key);
        }

        protected void SetValue<T>(string key, T value)
        {
            values[key] = value;
        }

        /// <summary>
        /// Without it, SetValue("Key", text) could bind to the caller-name overload below.
        /// </summary>
        protected void SetValue(string key, string value)
        {
            values[key] = value;
        }

        protected void SetValue<T>(T value, [CallerMemberName] string key = null)
        {
            values[key] = value;
        }

        public static TimeSpan GetTimeSpan(int value, TimeUnit unit)
        {
            return unit == TimeUnit.Minutes ? TimeSpan.FromMinutes(value) : TimeSpan.FromSeconds(value);
        }

        /// <summary>
        /// AES with a fresh IV in front of the cipher text, as Base64, so no password is stored
        /// as typed.
        /// </summary>
        public static string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            using (var output = new MemoryStream())
            {
                aes.Key = Key;
                output.Write(aes.IV, 0, aes.IV.Length);
                using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    var plain = Encoding.UTF8.GetBytes(text);
                    crypto.Write(plain, 0, plain.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public static string Decrypt(string text)
        {
            var data = Convert.FromBase64String(text);
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    var plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
