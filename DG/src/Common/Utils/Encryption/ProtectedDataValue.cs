using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DG.Common.Utils.Encryption
{
    /// <summary>
    /// A named secret kept only in processed form: a salted one-way hash, or a reversible
    /// encryption. Setting PlainValue processes the text with the value's type and salt.
    /// </summary>
    public class ProtectedDataValue
    {
        /// <summary>
        /// Stored as the int EncType beside the value.
        /// </summary>
        public enum enmType
        {
            OneWay_SHA256 = 1,
            Reversible_TripleDES = 2
        }

        protected enmType _Type;
        protected string _Name;

        public ProtectedDataValue()
        {
        }

        public ProtectedDataValue(string Name, enmType Type)
        {
            _Name = Name;
            _Type = Type;
        }

        public string Name
        {
            get { return _Name; }
        }

        public enmType Type
        {
            get { return _Type; }
        }

        public byte[] Salt { get; set; }

        public byte[] ProcessedValue { get; set; }

        /// <summary>
        /// A value with no salt gets a new random one first. The reversible type's key and IV come
        /// from the salt, so only the stored row is needed to read it back.
        /// </summary>
        public string PlainValue
        {
            set
            {
                if (Salt == null)
                {
                    Salt = new byte[16];
                    using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                        rng.GetBytes(Salt);
                }
                byte[] arPlain = Encoding.UTF8.GetBytes(value ?? "");
                switch (_Type)
                {
                    case enmType.OneWay_SHA256:
                        using (SHA256 sha = SHA256.Create())
                            ProcessedValue = sha.ComputeHash(Salt.Concat(arPlain).ToArray());
                        break;
                    case enmType.Reversible_TripleDES:
                        using (TripleDES des = TripleDES.Create())
                        using (SHA384 sha = SHA384.Create())
                        {
                            byte[] arHash = sha.ComputeHash(Salt);
                            using (ICryptoTransform enc = des.CreateEncryptor(arHash.Take(24).ToArray(), arHash.Skip(24).Take(8).ToArray()))
                                ProcessedValue = enc.TransformFinalBlock(arPlain, 0, arPlain.Length);
                        }
                        break;
                    default:
                        throw new NotSupportedException("Unknown protected data type " + _Type + ".");
                }
            }
        }

        /// <summary>
        /// True when both hold the same processed bytes.
        /// </summary>
        public bool CompareTo(ProtectedDataValue other)
        {
            return other != null && ProcessedValue != null && other.ProcessedValue != null
                && ProcessedValue.SequenceEqual(other.ProcessedValue);
        }
    }
}
