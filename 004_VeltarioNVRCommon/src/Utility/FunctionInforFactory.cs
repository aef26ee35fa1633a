/*
 * Turns one parsed XML description node into a function entry. The name and the module path always
 * come from the node itself, and the path is made absolute. The class, method and arguments come
 * from the node's first child if it has any, otherwise from the node. Optional keys are applied
 * only when present, so absent ones leave FunctionInfor's starting values untouched.
 */
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CoreType;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.Common.Biz;

namespace Veltario.NVR.Common.Utility
{
    public class FunctionInforFactory
    {
        public static FunctionInfor CreateFunctionInfor(XmlNodeInfor xmlNodeInfor)
        {
            FunctionInfor functionInfor = new FunctionInfor();
            // "name" and "path" are read with the indexer rather than TryGetValue, so every node
            // handed in must carry both.
            functionInfor.FunctionName = xmlNodeInfor.Properties["name"];
            functionInfor.ModulePath = FileManager.GenerateAbsolutePath(xmlNodeInfor.Properties["path"]);

            // Only the first child is used; any further children are ignored. The "embeded" flag
            // is still read from the parent node in this branch, not from the child.
            if (xmlNodeInfor.ChildNodes.Count > 0)
            {
                XmlNodeInfor xmlNodeChild = xmlNodeInfor.ChildNodes[0];
                functionInfor.ClassName = xmlNodeChild.Properties["class"];
                string method;
                if (xmlNodeChild.Properties.TryGetValue("method", out method))
                    functionInfor.MethodName = method;

                string embeded;
                if (xmlNodeInfor.Properties.TryGetValue("embeded", out embeded))
                    functionInfor.SetEmbeded(embeded);
                string args;
                if (xmlNodeChild.Properties.TryGetValue("args", out args))
                    functionInfor.SetArguments(args);
            }
            else
            {
                // A node without children holds everything on itself, and "class" is again read
                // with the indexer, so it is required here too.
                functionInfor.ClassName = xmlNodeInfor.Properties["class"];
                string method;
                if (xmlNodeInfor.Properties.TryGetValue("method", out method))
                    functionInfor.MethodName = method;

                string embeded;
                if (xmlNodeInfor.Properties.TryGetValue("embeded", out embeded))
                    functionInfor.SetEmbeded(embeded);

                string args;
                if (xmlNodeInfor.Properties.TryGetValue("args", out args))
                    functionInfor.SetArguments(args);
            }

            return functionInfor;
        }
    }
}
