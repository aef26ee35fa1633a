/*
 * Describes one loadable function entry: how it is loaded as a LoadType, which module, class and
 * method to call with which arguments, its image and group, and flags for embedding, visibility,
 * permission and success. FunctionType is read-only from outside. It is set by a constructor or as
 * a side effect of assigning ClassName and MethodName, so the order of those assignments decides
 * the final type. The remaining strings are stored exactly as given, and nothing here reads them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    public class FunctionInfor
    {
        private Bitmap _functionImage;

        /// <summary>
        /// Stays File until a constructor or the ClassName or MethodName setter changes it.
        /// </summary>
        private LoadType _functionType = LoadType.File;

        private string _functionName = string.Empty;

        private string _modulePath = string.Empty;

        private string _className = string.Empty;

        private string _methodName = string.Empty;

        private object _object;

        private List<string> _args = new List<string>();

        private string _groupName;

        private string _image;

        private string _constructorAgrs;

        //for onvif
        private string _runCondition;

        private string _runMethod;

        private string _showWindow;

        //for Vendor
        private string _moduleType;

        //for embeded
        private bool _embeded = true;

        /// <summary>
        /// Permission and Visible start true and FunctionSuccess starts false until a caller
        /// changes them.
        /// </summary>
        private bool _permission = true;

        private bool _functionSuccess = false;

        private bool _visible = true;

        /// <summary>
        /// Constructor for Function infor.
        /// </summary>
        /// <param name="functionType">Function type</param>
        /// <param name="functionImage">Function image</param>
        public FunctionInfor(LoadType functionType, Bitmap functionImage)
        {
            _functionType = functionType;
            _functionImage = functionImage;
        }

        public FunctionInfor(LoadType functionType)
        {
            _functionType = functionType;
        }

        public FunctionInfor() { }

        public LoadType FunctionType
        {
            get { return _functionType; }
        }

        public string FunctionName
        {
            get { return _functionName; }
            set { _functionName = value; }
        }

        public string ModulePath
        { 
            get { return _modulePath; }
            set { _modulePath = value; }
        }

        /// <summary>
        /// An empty string is ignored, so the name can never be cleared back to empty, while null
        /// passes the check and is stored. A non-empty name sets the type to Class when no method
        /// name is held and to Method otherwise. For example, MethodName then ClassName gives
        /// Method, and ClassName alone gives Class.
        /// </summary>
        public string ClassName
        {
            get { return _className; }
            set
            {
                if (value != string.Empty)
                {
                    _className = value;
                    if (_methodName == string.Empty)
                        _functionType = LoadType.Class;
                    else
                        _functionType = LoadType.Method;
                }
            }
        }

        public string MethodName
        {
            get { return _methodName; }
            set
            {
                // A non-empty method name always forces the type to Method, whatever the
                // constructor or ClassName set before; an empty string is ignored.
                if (value != string.Empty)
                {
                    _methodName = value;
                    _functionType = LoadType.Method;
                }
            }
        }

        public List<string> Arguments
        {
            get { return _args;}
        }

        /// <summary>
        /// Splits on the pipe character and appends, so repeated calls accumulate. For example,
        /// a|b|c adds three entries and an empty string adds one empty entry, while a null string
        /// throws.
        /// </summary>
        public void SetArguments(string argsString)
        {
            string[] args = argsString.Split('|');
            _args.AddRange(args);
        }

        /// <summary>
        /// Has no setter, so the image comes only from the two-argument constructor and is null
        /// otherwise.
        /// </summary>
        public Bitmap FunctionImage
        {
            get { return _functionImage;}
        }

        /// <summary>
        /// Convert.ToBoolean accepts True or False in any letter case with surrounding spaces, and
        /// null gives false. Any other text throws FormatException and leaves the flag unchanged.
        /// </summary>
        public void SetEmbeded(string embeded)
        {
            _embeded = Convert.ToBoolean(embeded);
        }

        public bool Embeded
        {
            get { return _embeded; }
            set { _embeded = value; }
        }

        public object Object
        {
            get { return _object; }
            set { _object = value; }
        }

        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        /// <summary>
        /// For Onvif camera
        /// </summary>
        public string Image
        {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>
        /// constructor's arguments
        /// </summary>
        public string ConstructorAgrs
        {
            get { return _constructorAgrs; }
            set { _constructorAgrs = value; }
        }

        public string RunCondition
        {
            get { return _runCondition; }
            set { _runCondition = value; }
        }

        public string RunMethod
        {
            get { return _runMethod; }
            set { _runMethod = value; }
        }

        /// <summary>
        /// For embededForm Only
        /// </summary>
        public string ShowWindow
        {
            get { return _showWindow; }
            set { _showWindow = value; }
        }

        /// <summary>
        /// For Vendor Dll
        /// </summary>
        public string ModuleType
        {
            get { return _moduleType; }
            set { _moduleType = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        public bool Permission
        {
            get { return _permission; }
            set { _permission = value; }
        }

        public bool FunctionSuccess
        {
            get { return _functionSuccess; }
            set { _functionSuccess = value; }
        }
    }
}
