/*
 * Resolves named resources for a customer build, preferring image or icon files found on disk over
 * the ones embedded in the assembly. The constructor works out a customer folder from the resource
 * base name and a config root, and records that folder and its immediate subfolders. GetObject
 * looks on disk only when that folder was found. The lookup tries each image extension in a fixed
 * order, first in the customer folder and then in each subfolder. The first file found is loaded
 * and returned. In every other case the embedded resource is returned.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CommonLibrary.Enums;
using Veltario.NVR.VersionManager;

namespace Veltario.NVR.Common.Utility
{
    /// <summary>
    /// All failures in setup or lookup are logged, not thrown, so a missing or broken folder falls
    /// back to the embedded resources.
    /// </summary>
    public class CustomerResourceManager:ResourceManager
    {
        /// <summary>
        /// Order matters: an earlier extension wins even when a later one sits in the main folder.
        /// </summary>
        string[] images = new string[] {".bmp", ".jpg", ".gif", ".png", ".ico",".jpeg"};
        /// <summary>
        /// Full paths of the customer folder's direct subfolders, each with a trailing backslash;
        /// nested folders below them are not scanned.
        /// </summary>
        List<string> subForderList = new List<string>();
         /// <summary>
         /// Stays empty unless the customer folder exists, which makes GetObject use only the
         /// embedded resources.
         /// </summary>
         private string _userCustomerImagePath = string.Empty;
        public CustomerResourceManager(string baseName, Assembly assembly)
            : base(baseName, assembly)
        {
            try
            {
                // Only base names containing "properties", in any case, get a customer folder.
                if (baseName.ToLower().IndexOf("properties") != -1)
                {
                    // Takes the text before the dot that precedes "properties"; e.g.
                    // "Acme.Properties.Resources" gives "Acme". A name starting with "properties"
                    // makes Substring throw, which the catch logs.
                    string customer = baseName.Substring(0, baseName.ToLower().IndexOf("properties") - 1);
                    // Keeps the last dotted segment; e.g. "Corp.Acme" becomes "Acme".
                    if (customer.IndexOf(".") != -1) customer = customer.Substring(customer.LastIndexOf(".") + 1);
                    string userConfigPath = FileManager.UserConfigPath;
                    // Config root falls back from FileManager.UserConfigPath to a registry value
                    // and then to the startup folder; the root is expected to end in a backslash
                    // because "Images\\" is appended directly.
                    if (string.IsNullOrEmpty(FileManager.UserConfigPath))
                    {
                        userConfigPath = RegistryUtil.GetPropertyValue(RegistryMainKeyType.Local_Machine, "Software\\" + VersionInfor.ROOT_NAME + "\\" + Environments.ProductModle + "-" + Environments.ProductType, "ConfigPath");
                        if (string.IsNullOrEmpty(userConfigPath))
                        {
                            userConfigPath = Application.StartupPath + "\\";
                        }
                        
                    }
                    // E.g. root "C:\\Cfg\\" and customer "Acme" give "C:\\Cfg\\Images\\Acme\\".
                    string _userImageBasePath = userConfigPath + "Images\\" + customer + "\\";
                    Outputer.WriteLine("[Dev.Beta@CustomerResourceManager]", "OEM Image Dir {0}", _userImageBasePath);
                    if (Directory.Exists(_userImageBasePath))
                    {
                        DirectoryInfo dir = new DirectoryInfo(_userImageBasePath);
                        DirectoryInfo[] dirs = dir.GetDirectories();
                        for (int i = 0; i < dirs.Length; i++)
                        {
                            DirectoryInfo dirt = dirs[i];
                            subForderList.Add(dirt.FullName + "\\");
                        }
                        _userCustomerImagePath = _userImageBasePath;
                    }
                }
            }
            catch(Exception ex)
            {
                Outputer.WriteLine("[Dev.Beta@CustomerResourceManager]", ex);
            }
        }

        /// <summary>
        /// The initial new object() is always replaced, by the disk lookup or by the embedded
        /// resource.
        /// </summary>
        public override object GetObject(string name, CultureInfo culture)
        {
            object result=new object();
            // Checked on every call, so images added or a folder removed after construction change
            // the result.
            if (Directory.Exists(_userCustomerImagePath))
            {
                Outputer.WriteLine("[Dev.Beta@CustomerResourceManager]", "Get OEM Image Path {0}", _userCustomerImagePath);
                result = isExistsImage(_userCustomerImagePath, name, culture);
            }
            else
            {
                result= base.GetObject(name,culture);
            }
            return result;
        }

        /// <summary>
        /// The base resource is fetched up front so a file that exists but fails to load still
        /// yields the embedded value.
        /// </summary>
        private object isExistsImage(string _path,string _name,CultureInfo c)
        {
            try
            {
                object result = base.GetObject(_name, c);
                foreach (string str in images)
                {
                    // E.g. folder "C:\\Cfg\\Images\\Acme\\" and name "Logo" try
                    // "C:\\Cfg\\Images\\Acme\\Logo.bmp" first.
                    string imageFullPath = string.Format("{0}{1}{2}", _path, _name, str);
                    if (File.Exists(imageFullPath))
                    {
                        // Icons are built with Icon; every other extension goes through Image.
                        if (str != ".ico")
                        {
                            try
                            {
                                using (FileStream tempStream = new FileStream(imageFullPath, FileMode.Open, FileAccess.Read))
                                {
                                    using (Image temp = Image.FromStream(tempStream))
                                    {
                                        // Copying into a new Bitmap lets the stream and the
                                        // decoded Image be disposed, since GDI+ images built from
                                        // a stream need that stream kept open.
                                        Bitmap bitmap = new Bitmap(temp);
                                        result = bitmap;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Outputer.WriteLine("[Dev.Beta@CustomerResourceManager]", ex);
                            }
                        }
                        else
                        {
                            try
                            {
                                using (FileStream tempStream = new FileStream(imageFullPath, FileMode.Open, FileAccess.Read))
                                {
                                    Icon newicon = new Icon(tempStream);
                                    result = newicon;
                                }
                            }
                            catch (Exception ex)
                            {
                                Outputer.WriteLine("[Dev.Beta@CustomerResourceManager]", ex);
                            }
                        }
                        // Returns as soon as a matching file exists, whether or not loading it
                        // succeeded.
                        return result;
                    }
                    else
                    {
                        // Subfolders are checked for the same extension before the next extension
                        // is tried, so e.g. a .bmp in a subfolder beats a .jpg in the main folder.
                        foreach (string forderstr in subForderList)
                        {
                            imageFullPath = string.Format("{0}\\{1}{2}", forderstr , _name, str);
                            if (File.Exists(imageFullPath))
                            {
                                if (str != ".ico")
                                {
                                    try
                                    {
                                        using (FileStream tempStream = new FileStream(imageFullPath, FileMode.Open, FileAccess.Read))
                                        {
                                            using (Image temp = Image.FromStream(tempStream))
                                            {
                                                Bitmap bitmap = new Bitmap(temp);
                                                result = bitmap;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Outputer.WriteLine("[Dev.Beta@CustomerResourceManager]", ex);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        using (FileStream tempStream = new FileStream(imageFullPath, FileMode.Open, FileAccess.Read))
                                        {
                                            Icon newicon = new Icon(tempStream);
                                            result = newicon;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Outputer.WriteLine("[Dev.Beta@CustomerResourceManager]", ex);
                                    }
                                }
                                // The first subfolder in directory order that holds the file
                                // decides the result.
                                return result;
                            }
                        }
                    }
                }

            }
            catch(Exception ex)
            {
                Outputer.WriteLine("[Dev.Beta@CustomerResourceManager]", ex);
            }
            // Reached when no file matches or the lookup threw; the resource is fetched from the
            // assembly again.
            return base.GetObject(_name, c);
        }
    }
}
