/*
 * Extension helpers for XML serialization and parsing, for stripping currency and percent
 * formatting from text, for truncating floats, for AES encryption of strings and for e-mail
 * validation. The XML helpers return null or a marker string for null input, while Encrypt and
 * Decrypt share one layout in which the IV precedes the cipher text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace NorvaTia
{
    public static class V_Extension
    {
        public static string XmlSerialize<T>(this T obj) where T : class, new()
        {
            // A null object yields the text "null object", not an XML document.
            if (obj == null) return "null object";

            XmlSerializer ser = new XmlSerializer(typeof(T));
            StringWriter txtWriter = new StringWriter();

            ser.Serialize(txtWriter, obj);
            txtWriter.Close();

            return txtWriter.ToString();
        }

        public static T XmlDeserialize<T>(this string xml) where T : class, new()
        {
            if (xml == null) return null;

            XmlSerializer ser = new XmlSerializer(typeof(T));
            StringReader txtReader = new StringReader(xml);

            // Parse errors are logged and turned into null, so a null result means either null
            // input or unreadable XML.
            try
            {
                T deserialize = (T)ser.Deserialize(txtReader);
                txtReader.Close();

                return deserialize;
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }

            return null;
        }

        public static string FromCurrencyString(this string texto)
        {
            // Undoes the separators of the game's currency format (GameController.NFI), e.g.
            // "$1,234.50" to "1234.50".
            NumberFormatInfo nfi = NumberFormatInfo.GetInstance(GameController.NFI);
            texto = texto.Replace(nfi.CurrencySymbol, string.Empty);
            texto = texto.Replace(nfi.CurrencyGroupSeparator, string.Empty);
            texto = texto.Replace(nfi.CurrencyDecimalSeparator, ".");

            return texto;
        }

        public static string FromCurrencyStringToInt(this string texto)
        {
            // Only text containing "$" is changed. The symbol and both separators are removed,
            // then the last two digits are dropped, so "$1,234.50" becomes "123450" and then
            // "1234"; if two characters or fewer remain, they are kept.
            if (texto.Contains("$"))
            {
                texto = texto.Replace("$", string.Empty);
                texto = texto.Replace(",", string.Empty);
                texto = texto.Replace(".", string.Empty);

                if (texto.Length - 2 > 0)
                {
                    texto = texto.Substring(0, texto.Length - 2);
                }
            }

            return texto;
        }

        public static string FromPercentString(this string texto)
        {
            texto = texto.Replace("%", string.Empty);

            return texto;
        }

        public static float ClearFloat(this float value, int casas = 1)
        {
            // Truncates toward zero rather than rounding: 3.789 with casas 1 gives 37.89, which is
            // cast to 37 and gives 3.7; -3.78 gives -3.7.
            return value = (int)(value * (float)Math.Pow(10, casas)) / (float)Math.Pow(10, casas);
        }

        public static string[] ReadXmlString(this string myXml)
        {
            if (string.IsNullOrEmpty(myXml)) return null;

            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the document are not fetched
            // while loading.
            doc.XmlResolver = null;
            doc.LoadXml(myXml);

            // Returns the inner text of each direct child of the root element, in document order;
            // malformed XML makes LoadXml throw.
            string[] response = new string[doc.DocumentElement.ChildNodes.Count];

            for (int i = 0; i < response.Length; i++)
            {
                response[i] = doc.DocumentElement.ChildNodes[i].InnerText;
            }

            return response;
        }

        /// <summary>
        /// AES-CBC with the caller's key and a random IV, which is written before the cipher text.
        /// </summary>
        public static string Encrypt(this string toEncrypt, string key)
        {
            // The UTF-8 bytes of key must be a valid AES key length (16, 24 or 32 bytes), or
            // setting Key throws.
            byte[] keyArray = Encoding.UTF8.GetBytes(key);
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.CBC;
            rDel.Padding = PaddingMode.PKCS7;
            rDel.GenerateIV();

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            // A fresh IV on each call means the same text and key give a different output each
            // time.
            byte[] resultArray = rDel.IV.Concat(cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length)).ToArray();

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        public static string Decrypt(this string toDecrypt, string key)
        {
            byte[] keyArray = Encoding.UTF8.GetBytes(key);
            byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.CBC;
            rDel.Padding = PaddingMode.PKCS7;
            // The first BlockSize/8 bytes, which is 16 for the default 128-bit block, are the IV
            // written by Encrypt; the rest is the cipher text.
            int ivLength = rDel.BlockSize / 8;
            rDel.IV = toEncryptArray.Take(ivLength).ToArray();

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, ivLength, toEncryptArray.Length - ivLength);

            return Encoding.UTF8.GetString(resultArray);
        }

        public static bool IsValidEmail(this string strIn)
        {
            bool invalid = false;

            if (String.IsNullOrEmpty(strIn))
                return false;


            try
            {
                // The domain after "@" is converted to its ASCII form; a domain that IdnMapping
                // rejects throws, which gives false.
                strIn = Regex.Replace(strIn, @"(@)(.+)$", DomainMapper,
                                      RegexOptions.None);
            }
            catch
            {
                return false;
            }

            if (invalid)
                return false;

            try
            {
                // Accepts a quoted or dot-separated local part, followed by either a bracketed
                // IPv4 literal or dot-separated domain labels, ignoring case; any exception gives
                // false.
                return Regex.IsMatch(strIn,
                    @"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                    @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                    RegexOptions.IgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        private static string DomainMapper(Match match)
        {
            IdnMapping idn = new IdnMapping();

            // Group 1 is the "@" and group 2 is the domain text after it.
            string domainName = match.Groups[2].Value;
            domainName = idn.GetAscii(domainName);

            return match.Groups[1].Value + domainName;
        }
    }
}
