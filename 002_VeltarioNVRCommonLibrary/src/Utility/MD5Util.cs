/*
 * Appends a keyed MD5 fingerprint to files and checks or strips it again. EncryptFile hashes the
 * file's contents, hashes that hex digest joined with the key, and appends the resulting
 * 32-character hex string. Check recomputes the value over everything except the last 32 bytes and
 * compares it with them, and DecryptFile copies the file without those 32 bytes into a temp
 * directory. The three file methods all depend on that fixed 32-byte tail, so changing the digest
 * format breaks files already written. EncryptString and DecryptString are plain Base64 over
 * ASCII.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public class MD5Util
    {
        /// <summary>
        /// 为文件追加MD5校验值
        /// </summary>
        public static string EncryptFile(string filePath, string key)
        {
            try
            {
                //打开文件
                FileStream fs = new FileStream(filePath, System.IO.FileMode.Open, FileAccess.Read, FileShare.Read);
                //读取文件的信息到字节数组
                byte[] buffer = new byte[fs.Length];
                //从第0开始一直读取完文档
                fs.Read(buffer, 0, (int)fs.Length);
                fs.Close();
                // The result is 32 uppercase hex characters, which are 32 bytes in UTF-8, matching
                // the tail size that Check and DecryptFile strip.
                string result = MD5Buffer(buffer, 0, buffer.Length);
                result = MD5String(result + key);
                byte[] HashByte = System.Text.Encoding.UTF8.GetBytes(result);
                //把获取到的数据加密后追加到原来数据的末尾
                using (FileStream fsw = new FileStream(filePath, System.IO.FileMode.Open, FileAccess.ReadWrite))
                {
                    // The stream starts at position 0, so rewriting the original bytes leaves the
                    // content unchanged and the hash lands right after the original end.
                    fsw.Write(buffer, 0, buffer.Length); //原来文档里的信息
                    fsw.Write(HashByte, 0, HashByte.Length); //加密后的信息
                    fsw.Close();
                }
                return result;
            }
            catch (Exception err)
            {
                // On failure the exception text is returned in place of the hash.
                return err.ToString();
            }

        }

        public static string DecryptFile(string path,string tempPath)
        {
            try
            {
                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, (int)fs.Length);
                fs.Close();
                // A file shorter than 32 bytes gives a negative size, which throws and is caught,
                // so the method returns "".
                byte[] bA = new byte[buffer.Length - 32];
                Array.Copy(buffer, bA, bA.Length);
                string fileName = path.Substring(path.LastIndexOf("\\") + 1);
                if (!Directory.Exists(tempPath)) {
                    Directory.CreateDirectory(tempPath);
                }
                // tempPath is joined directly with the file name, so it must end with a separator;
                // an existing copy at that path is deleted first.
                string fPath = tempPath + fileName;
                if (System.IO.File.Exists(fPath))
                {
                    System.IO.File.Delete(fPath);
                }
                FileStream f = System.IO.File.Create(fPath);
                f.Write(bA, 0, bA.Length);
                f.Close();
                return fPath;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// 字符串加密
        /// </summary>
        public static string EncryptString(string strData)
        {
            //获取加密数据
            byte[] bResult = System.Text.Encoding.ASCII.GetBytes(strData);

            //保存加密值
            return(Convert.ToBase64String(bResult, 0, bResult.Length));
        }

        /// <summary>
        /// 字符串解密
        /// </summary>
        public static string DecryptString(string strData)
        {
            //获取加密数据
            byte[] bResult = Convert.FromBase64String(strData);

            //保存加密值
            return (System.Text.Encoding.ASCII.GetString(bResult, 0, bResult.Length));
        }

        /// <summary>
        /// 使用指定的密钥字符串验证文件是否被修改过
        /// </summary>
        public static bool Check(string path, string key)
        {
            try
            {
                FileStream fs = new FileStream(path, System.IO.FileMode.Open, FileAccess.Read, FileShare.Read);
                //获取文件的所有字节
                byte[] TxtBytes = new byte[fs.Length];
                fs.Read(TxtBytes, 0, (int)fs.Length);
                fs.Close();

                //获取文件除最后32个加密后的字节外的文本内容的MD5加密字符串
                string checkKey = MD5Buffer(TxtBytes, 0, TxtBytes.Length - 32);
                checkKey = MD5String(checkKey + key);

                //获取文件最后32个加密字节
                string hashValue = Encoding.UTF8.GetString(TxtBytes, TxtBytes.Length - 32, 32);

                //比较文件最后32个加密字节 与 新产生的MD5String 是否一致 是否被修改
                if (checkKey == hashValue)
                    return true;
                else
                    return false;
            }
            catch
            {
                // Any error counts as modified, including files shorter than 32 bytes, where the
                // negative count makes ComputeHash throw.
                return false;
            }
        }

        /// <summary>
        /// 对指定字节数组取MD5密钥字符串
        /// </summary>
        /// <param name="buffer">要求密钥的字节</param>
        /// <param name="index">起始索引</param>
        /// <param name="count">字节数</param>
        private static string MD5Buffer(byte[] buffer, int index, int count)
        {
            MD5CryptoServiceProvider fmd5 = new MD5CryptoServiceProvider();

            byte[] TxtBytes = fmd5.ComputeHash(buffer, index, count);
            // BitConverter gives "AB-CD-..." for the 16 hash bytes; removing the dashes leaves 32
            // uppercase hex characters.
            string outPutString = BitConverter.ToString(TxtBytes);
            outPutString = outPutString.Replace("-", "");
            return outPutString;
        }

        /// <summary>
        /// 对指定字符串取MD5密钥字符串
        /// </summary>
        private static string MD5String(string str)
        {
            // The string is hashed as UTF-8 bytes.
            byte[] TxtBytes = Encoding.UTF8.GetBytes(str);
            return MD5Buffer(TxtBytes, 0, TxtBytes.Length);
        }
    }
}
