/*
 * Joins an ordered list of strings into one length-prefixed text, takes the SHA-1 digest of its
 * UTF-8 bytes and wraps it in CustomHash. CustomHash's ==, !=, Equals and GetHashCode all work
 * from those digest bytes, so the same values in the same order give equal hashes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace PelriRia.TablesMaster.Utils
{
    /// <summary>A key's digest; two keys are equal when their digests are.</summary>
    public class CustomHash
    {
        private readonly byte[] digest;

        internal CustomHash(byte[] digest)
        {
            this.digest = digest;
        }

        public static bool operator ==(CustomHash a, CustomHash b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            // Base64 texts match exactly when the byte arrays match, so this compares the digests
            // byte for byte.
            return Convert.ToBase64String(a.digest) == Convert.ToBase64String(b.digest);
        }

        public static bool operator !=(CustomHash a, CustomHash b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj as CustomHash;
        }

        public override int GetHashCode()
        {
            // The first four digest bytes form the hash code; a SHA-1 digest from GetHashData has
            // twenty.
            return BitConverter.ToInt32(digest, 0);
        }
    }

    public static class HashGenerator
    {
        /// <summary>Digest of the values in order; each is length-prefixed, so {"ab","c"} and {"a","bc"} differ.</summary>
        public static CustomHash GetHashData(string[] values)
        {
            StringBuilder text = new StringBuilder();
            // For {"ab","c"} the text is "2:ab1:c", and for {"a","bc"} it is "1:a2:bc".
            foreach (string v in values)
                text.Append(v.Length).Append(':').Append(v);
            using (SHA1 sha = SHA1.Create())
                return new CustomHash(sha.ComputeHash(Encoding.UTF8.GetBytes(text.ToString())));
        }
    }
}
