using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace CALLABEX.RMS.Plugin.Common.Utilities
{
    public class StringUtils
    {
        /// <summary>
        /// Writes the first length bytes as lowercase hex, two characters per byte. For example,
        /// {0x0A, 0xFF} with length 2 gives "0aff". A null array, an empty array, or a length
        /// outside 1..bytes.Length throws.
        /// </summary>
        public static string BytesToHexString(Byte[] bytes, int length)
        {
            // Validate input parameters.

            if (bytes == null)
                throw new ArgumentNullException("bytes");
            if (bytes.Length == 0)
                throw new ArgumentOutOfRangeException("bytes");
            // length may be shorter than the array, in which case only that prefix is converted.
            if (0 >= length || bytes.Length < length)
                throw new ArgumentOutOfRangeException("length");

            // Convert the byte hash to a hex string.
            StringBuilder toReturn = new StringBuilder(length * 2);
            for (int i = 0; i < length; i++)
            {
                toReturn.AppendFormat("{0:x2}", bytes[i]);
            }

            return toReturn.ToString();
        }

        /// <summary>
        /// The plaintext is laid out as 4 random bytes, ':', the UTF-8 text, ':', then 4 more
        /// random bytes, and the result is Base64. Because of the random bytes, the same input
        /// gives different output on each call. An empty string still produces 10 plaintext bytes.
        /// </summary>
        public static string EncryptString(string toEncrypt)
        {
            // Validate input parameters.
            if (toEncrypt == null)
                throw new ArgumentNullException("toEncrypt");

            // Create a byte array for 8-byte random value.
            byte[] randVal = new byte[8];

            // Generate a random value.
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            rng.GetNonZeroBytes(randVal);

            // Create a byte array for toEncrypt string.
            byte[] toEncryptBytes = Encoding.UTF8.GetBytes(toEncrypt);
            // The 10 extra bytes are the two 4-byte random parts plus the two 1-byte colons. For
            // example, "abc" (3 bytes) needs a 13-byte buffer.
            byte[] toEncryptVal = new byte[toEncryptBytes.Length + 10];

            // Copy random value to toEncrypt byte array.
            Array.ConstrainedCopy(randVal, 0, toEncryptVal, 0, 4);

            // Copy toEncrypt string copied after random value and :.
            Encoding.UTF8.GetBytes(":").CopyTo(toEncryptVal, 4);
            toEncryptBytes.CopyTo(toEncryptVal, 5);
            // Length - 5 is the byte just after the copied text, since 5 + text length = Length -
            // 5.
            Encoding.UTF8.GetBytes(":").CopyTo(toEncryptVal, toEncryptVal.Length - 5);

            // Copy random value after string and :.
            Array.ConstrainedCopy(randVal, 4, toEncryptVal, toEncryptVal.Length - 4, 4);

            SymmetricAlgorithm sa = null;

            // Create an Rijndael instance.
            using (sa = Rijndael.Create())
            {
                // Create a memory stream to write encrypted data to.
                using (MemoryStream ms = new MemoryStream())
                {
                    // Create byte array for IV and key.
                    byte[] iv = System.Text.Encoding.ASCII.GetBytes("IV-PLACEHOLDER16");
                    byte[] key = System.Text.Encoding.ASCII.GetBytes("KEY-PLACEHOLDER-32-BYTES-LONG-XX");

                    using (CryptoStream cs = new CryptoStream(ms, sa.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                    {
                        // Encrypt and write array of bytes to memory stream.
                        cs.Write(toEncryptVal, 0, toEncryptVal.Length);
                        cs.Flush();
                        // Closing the CryptoStream writes the final padded block into ms, so
                        // ToArray must come after Close. ToArray still works on the closed
                        // MemoryStream.
                        cs.Close();

                        // Convert encrypted data from a memory stream into a base 64 string.
                        return Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Reverses EncryptString. Input that is not Base64, or that fails to decrypt, is returned
        /// unchanged, so plain text passes through as is. An empty string returns empty and null
        /// throws.
        /// </summary>
        public static string DecryptString(string toDecrypt)
        {
            // Validate input parameters.

            if (string.IsNullOrEmpty(toDecrypt))
            {
                if (toDecrypt == null)
                    throw new ArgumentNullException("toDecrypt");
                return toDecrypt;
            }

            // Convert base 64 string to byte array.
            byte[] cValue = null;

            try
            {
                cValue = Convert.FromBase64String(toDecrypt);
            }
            catch (System.FormatException)
            {
                return toDecrypt;
            }

            // Open  crypto service.
            SymmetricAlgorithm sa;
            using (sa = Rijndael.Create())
            {
                using (MemoryStream ms = new MemoryStream())
                {

                    // Create byte array for IV and key.
                    byte[] iv = System.Text.Encoding.ASCII.GetBytes("IV-PLACEHOLDER16");
                    byte[] key = System.Text.Encoding.ASCII.GetBytes("KEY-PLACEHOLDER-32-BYTES-LONG-XX");
                    // Open connection to decrypt the string.
                    using (CryptoStream cs = new CryptoStream(ms, sa.CreateDecryptor(key, iv), CryptoStreamMode.Write))
                    {
                        try
                        {
                            // Write cValue to the crypto stream variables.
                            cs.Write(cValue, 0, cValue.Length);
                            cs.Flush();
                            cs.Close();
                        }
                        catch (CryptographicException)
                        {
                            // Data not encrypted with this key and IV usually fails on the final
                            // block. The caller then gets the input back.
                            return toDecrypt;
                        }
                    }



                    byte[] data = ms.ToArray();

                    // Trim random data and : from data.
                    if (data.Length >= 10)
                    {
                        byte[] val = new byte[data.Length - 10];
                        Array.ConstrainedCopy(data, 5, val, 0, data.Length - 10);
                        return Encoding.UTF8.GetString(val);
                    }
                    else
                    {
                        return Encoding.UTF8.GetString(data);
                    }
                }

            }
        }
    }
}
