using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Veltario.NVR.CommonLibrary.Utility
{
    /// <summary>
    /// Encrypts or decrypts a file
    /// </summary>
    public class CryptographyUtil
    {
        /// <summary>
        /// Encrypts a file using DES.
        /// </summary>
        /// <param name="fileName">The name of the file to encrypt</param>
        /// <param name="key">The key used to encrypt the file.
        /// Your key must can be converted into UTF8 bytes.</param>
        public static bool EncryptFile(string fileName, string key)
        {
            bool bRet = false;
            string szDestFile = String.Format("{0}.bak", fileName);

            FileStream fs = null;
            FileStream fd = null;
            CryptoStream encStream = null;
            DESCryptoServiceProvider cryptoService = null;
            ICryptoTransform cryptorEncryptor = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                fd = new FileStream(szDestFile, FileMode.Create, FileAccess.Write);
                byte[] bKey = ConvertDataTypeUtil.StringToBytes(key);
                cryptoService = new DESCryptoServiceProvider();                
                cryptoService.Key = bKey;
                cryptoService.IV = bKey;
                cryptorEncryptor = cryptoService.CreateEncryptor();
                encStream = new CryptoStream(fd, cryptorEncryptor, CryptoStreamMode.Write);

                byte[] bFileSrc = new byte[fs.Length];
                int ByleLen = bFileSrc.Length;
                fs.Read(bFileSrc, 0, ByleLen);
                encStream.Write(bFileSrc, 0, ByleLen);                
                encStream.Flush();    
                bRet = true;
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[John.Doe@CryptographyUtil]", "EncryptFile catch {0}", ex);
            }
            finally
            {
                GCUtil.CloseStream(encStream);
                GCUtil.DisposeObject(cryptorEncryptor);
                GCUtil.DisposeObject(cryptoService);                                              
                GCUtil.CloseStream(fd);                
                GCUtil.CloseStream(fs);
            }

            if (bRet)
                bRet = FileUtil.Replace(szDestFile, fileName);
            else
                File.Delete(szDestFile);


            return bRet;
        }

        /// <summary>
        /// Decrypts a file using DES.
        /// </summary>
        /// <param name="fileName">The name of the file to decrypt</param>
        /// <param name="key">The key used to decrypt the file.
        /// Your key must can be converted into UTF8 bytes.</param>
        public static bool DecryptFile(string fileName, string key)
        {
            bool bRet = false;
            string szDestFile = String.Format("{0}.bak", fileName);

            DESCryptoServiceProvider cryptoService = null;
            FileStream fs = null;
            ICryptoTransform decryptor = null;
            CryptoStream decStream = null;
            StreamReader r = null;
            StreamWriter sw = null;

            try
            {
                cryptoService = new DESCryptoServiceProvider();
                byte[] bKey = ConvertDataTypeUtil.StringToBytes(key);
                cryptoService.Key = bKey;
                cryptoService.IV = bKey;
                                
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                decryptor = cryptoService.CreateDecryptor();
                
                decStream = new CryptoStream(fs, decryptor, CryptoStreamMode.Read);
                r = new StreamReader(decStream);
                sw = new StreamWriter(szDestFile);
                
                sw.Write(r.ReadToEnd());
                sw.Flush();                
                bRet = true;
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[John.Doe@Cryptography]", "DecryptFile catch {0}", ex);
            }
            finally
            {
                GCUtil.CloseStream(sw);                
                GCUtil.CloseStream(r);                
                GCUtil.CloseStream(decStream);                
                GCUtil.DisposeObject(decryptor);
                GCUtil.DisposeObject(cryptoService);                
                GCUtil.CloseStream(fs);
            }

            if (bRet)
                bRet = FileUtil.Replace(szDestFile, fileName);

            return bRet;
        }        

        /// <summary>
        /// Protects a text, such as a password kept in a configuration file, for this user of this
        /// machine (DPAPI); the result is Base64.
        /// </summary>
        public static string ProtectText(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// The text that ProtectText gave; a value it can't read back (empty, or kept by an older
        /// version or another user) gives an empty text.
        /// </summary>
        public static string UnprotectText(string text)
        {
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
