/*
 * Describes one settings-tree entry: what it loads (a file, class or method) and where from, its
 * arguments, a permission flag, an image index, an attached object and function groups. The
 * ClassName and MethodName setters keep FunctionType in step with the names given. SetArguments
 * appends pipe-separated arguments, and Clone copies every public property of another entry
 * through reflection.
 */
using System;
using System.Collections.Generic;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    public class SetupConsoleTreeInfor
    {
        private LoadType _functionType = LoadType.Class;
        private string _functionName = string.Empty;
        private string _modulePath = string.Empty;
        private string _className = string.Empty;
        private string _methodName = string.Empty;
        private List<string> _args = new List<string>();
        private bool _embeded = true;
        private int type = -1;
        private bool _permission = true;
        private object _object = null;
        private Dictionary<string, List<FunctionInfor>> _groupList = null;
        private int _imageIndex = 0;

        public LoadType FunctionType
        {
            get { return _functionType; }
            set { _functionType = value; }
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


        public string ClassName
        {
            get { return _className; }
            // Empty strings are ignored, which leaves the old name and FunctionType in place,
            // while null passes the check and is stored. A stored non-empty MethodName makes the
            // type Method, otherwise it is Class; with MethodName "Run" set first, ClassName "Foo"
            // gives Method.
            set 
            {
                if (value != string.Empty)
                {
                    _className = value;
                    if (_methodName == string.Empty) _functionType = LoadType.Class;
                    else _functionType = LoadType.Method;
                }
            }
        }

        public string MethodName
        {
            get { return _methodName; }
            // Any non-empty name forces Method, so setting it after ClassName turns a Class entry
            // into Method.
            set 
            {
                if (value != string.Empty)
                {
                    _methodName = value;
                    _functionType = LoadType.Method;
                }
            }
        }

        public List<string> Arguments
        {
            get { return _args; }
            set { _args = value; }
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

        public Dictionary<string, List<FunctionInfor>> GroupList
        {
            get { return _groupList; }
            set { _groupList = value; }
        }

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        public bool Permission
        {
            get { return _permission; }
            set { _permission = value; }
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        /// <summary>
        /// Appends rather than replaces: "a|b||c" adds four items, the third of them empty, and an
        /// empty string adds one empty item.
        /// </summary>
        public void SetArguments(string argsString)
        {
            string[] args = argsString.Split('|');
            _args.AddRange(args);
        }

        /// <summary>
        /// Assigns each public property of func through this entry's setter, so Arguments,
        /// GroupList and Object end up shared with func rather than duplicated. An empty name in
        /// func keeps this entry's own name. Because the name setters rewrite FunctionType, the
        /// result depends on which of them is applied last.
        /// </summary>
        public void Clone(SetupConsoleTreeInfor func)
        {
            Type funcType = func.GetType();
            System.Reflection.PropertyInfo[] funcProperties = funcType.GetProperties();
            foreach(System.Reflection.PropertyInfo propertyInfo in funcProperties)
            {
                string propertyName = propertyInfo.Name;
                object propertyValue = propertyInfo.GetValue(func, null);

                Type myType = this.GetType();
                System.Reflection.PropertyInfo prop = myType.GetProperty(propertyName);
                prop.SetValue(this, propertyValue, null);
            }
        }


    }
}
