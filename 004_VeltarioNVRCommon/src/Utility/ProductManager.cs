/*
 * Holds the product type and model as process-wide static state, which starts as client station on
 * bare metal until InitializeProductManager replaces both, and formats them into a display name
 * and a registry key path. The install-path getters read the "Location" value under the
 * local-machine key built from that path, so their result depends on the model set beforehand. The
 * dialog helpers do not touch that state: each shows a modal common dialog over the given control
 * and returns the chosen path as a string.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Enums;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.VersionManager;

namespace Veltario.NVR.Common.Utility
{
    public static class ProductManager
    {
        #region Member variable
        private static ProductType _productType = ProductType.CLIENT_STATION;
        private static ProductModleType _productModle = ProductModleType.BARE_METAL;
        #endregion

        #region Static method

        public static void InitializeProductManager(ProductType productType, ProductModleType productModle)
        {
            _productType = productType;
            _productModle = productModle;
        }

        public static string GetProductName()
        {
            // Enum values format by member name, so the defaults give "BARE_METAL CLIENT_STATION".
            string name = string.Format("{0} {1}", _productModle, _productType);
            return name;
        }
        public static string GetClientStationPath()
        { 
            return RegistryUtil.GetPropertyValue(RegistryMainKeyType.HKEY_LOCAL_MACHINE, 
                                                 GetRegistryKey(ProductType.CLIENT_STATION),
                                                 "Location");
        }
        public static string GetDomainConsolePath()
        { 
            string dcPath = null;
            // Any exception from the registry read is swallowed and reported as null, whereas
            // GetClientStationPath lets it reach the caller.
            try
            {
                dcPath =  RegistryUtil.GetPropertyValue(RegistryMainKeyType.HKEY_LOCAL_MACHINE,
                                                        GetRegistryKey(ProductType.CENTER_STATION),
                                                        "Location");
            }
            catch (Exception )
            {
                return null;
            }
            return dcPath;
        }

        public static string GetRegistryKey()
        {
            // With the defaults the key is Software, then ROOT_NAME, then
            // "BARE_METAL-CLIENT_STATION", joined by backslashes; the stored type fills the second
            // slot.
            return string.Format("Software\\" + VersionInfor.ROOT_NAME + "\\{0}-{1}", _productModle, _productType);
        }
        public static string GetRegistryKey(ProductType productType)
        {
            // Only the type comes from the argument and the stored model is kept, so the
            // center-station key is looked up under the same model as the running product.
            return string.Format("Software\\" + VersionInfor.ROOT_NAME + "\\{0}-{1}", _productModle, productType);
        }

        /// <summary>
        /// Show a save file dialog
        /// </summary>
        /// <param name="control">Parent control</param>
        /// <returns>last seleted path of file</returns>
        public static string ShowSaveFileDialog(string defaultExt, string filter, string existPath, Control control)
        {
            string returnPath = string.Empty;
            string fileName = "";
            string directory = "";

            // Splits an existing path at its last backslash to prefill the dialog:
            // "C:\exports\clip.avi" gives the name "clip.avi" and the folder "C:\exports".
            if(!string.IsNullOrEmpty(existPath))
            {
                fileName = existPath.Substring(existPath.LastIndexOf("\\") + 1);
                
                if(fileName.Contains("."))
                    fileName.Substring(0, fileName.LastIndexOf("."));
                
                if(existPath.LastIndexOf("\\") >= 0)
                    directory = existPath.Substring(0, existPath.LastIndexOf("\\"));
            }
            
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.DefaultExt = defaultExt;
                dialog.Filter = filter;
                dialog.RestoreDirectory = true;
                dialog.Title = "Save as";
                
                if(fileName != string.Empty)
                    dialog.FileName = fileName;
                
                if(directory != string.Empty)
                    dialog.InitialDirectory = directory;
                
                // Returns the chosen full path on OK and the empty string set at the top for any other
                // result.
                DialogResult result = dialog.ShowDialog(control);
                if (result == DialogResult.OK)
                {
                    returnPath = dialog.FileName;
                }
            }
            return returnPath;
        }

        /// <summary>
        /// Show a open file dialog
        /// </summary>
        /// <param name="control">Parent control</param>
        /// <returns>last seleted path of file</returns>
        public static string ShowOpenFileDialog( string defaultExt, string filter, Control control)
        {
            string returnPath = string.Empty;

            using (OpenFileDialog opDialog = new OpenFileDialog())
            {
                opDialog.DefaultExt = defaultExt;
                opDialog.Filter = filter;
                opDialog.RestoreDirectory = true;
                opDialog.Title = "Open";
                DialogResult result = opDialog.ShowDialog(control);
                // Cancel or any other non-OK result leaves the empty string.
                if (result == DialogResult.OK)
                {
                    returnPath = opDialog.FileName;
                }
            }
            return returnPath;
        }

        public static string ShowOpenFolderDialog(Control control)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.ShowDialog(control);
            return dialog.SelectedPath;
        }

        #endregion
    }
}
