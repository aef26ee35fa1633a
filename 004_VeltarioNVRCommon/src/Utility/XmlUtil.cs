using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.Common.Biz;
using System.ComponentModel.Design.Serialization;

namespace Veltario.NVR.Common.Utility
{
    /// <summary>
    /// XmlUtil
    /// XML工具类
    /// </summary>
    public class XmlUtil
    {
        #region GetNode 查找节点
        /// <summary>
        /// 查找节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="nodeName">节点名称</param>
        /// <returns>XmlNodeInfor对象</returns>
        public static XmlNodeInfor GetNode(string xmlFilePath, string nodeName)
        {
            return (new XmlObjectEx()).GetNode(xmlFilePath, nodeName);
        }

        /// <summary>
        /// 获取XML文件（含子文件）中所有根节点名称和值
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <returns>XmlNodeInfor</returns>
        public static List<XmlNodeInfor> GetRootNodes(string xmlFilePath)
        {
            return (new XmlObjectEx()).GetRootNodes(xmlFilePath);
        }

        public static List<XmlNodeInfor> GetRootNodes(XmlDocument doc)
        {            
            return (new XmlObjectEx()).GetRootNodes(doc);
        }

        /// <summary>
        /// GetTopNodeName
        /// 根据Xml文件路径取得XmlDocument根节点名称
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <returns></returns>
        public static string GetTopNodeName(string xmlFilePath)
        {
            return (new XmlObjectEx()).GetTopNodeName(xmlFilePath);
        }

        /// <summary>
        /// 读取指定节点名称下的所有根节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="nodeName">父节点名称</param>
        /// <returns></returns>
        public static List<XmlNodeInfor> GetRootNodes(string xmlFilePath, string nodeName)
        {
            return (new XmlObjectEx()).GetRootNodes(xmlFilePath, nodeName);
        }

        /// <summary>
        /// 查找XML文件中所有的节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <returns>存储XMLNodeInfor对象的集合</returns>
        public static List<XmlNodeInfor> GetAllNodes(string xmlFilePath)
        {
            return (new XmlObjectEx()).GetAllNodes(xmlFilePath);
        }

        /// <summary>
        /// 查找XML文件中指定节点名称的所有节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="nodeName">节点名如：item</param>
        /// <returns>符合条件的XmlNodeInfor集合</returns>
        public static List<XmlNodeInfor> GetAllNodes(string xmlFilePath, string nodeName)
        {
            return (new XmlObjectEx()).GetAllNodes(xmlFilePath, nodeName);
        }

        /// <summary>
        /// 查找XML文件中符合条件的节点
        /// </summary>
        /// <param name="nodeName">节点名如：item</param>
        /// <param name="condition">条件如例：new KeyValuePair<string, string>("name", "新设置名称A")</param>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <returns>XmlNodeInfor</returns>
        public static XmlNodeInfor GetNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition)
        {
            return (new XmlObjectEx()).GetNode(xmlFilePath, nodeName, condition);
        }

        /// <summary>
        /// 查找XML文件中符合条件的节点
        /// </summary>
        /// <param name="conditions">条件如例：
        /// List<KeyValuePair<string, string>> conditions = new List<KeyValuePair<string, string>>{
        /// new KeyValuePair<string, string>("name", "新设置名称A"),
        /// new KeyValuePair<string, string>("value", "新组名称B")
        /// };
        /// </param>
        /// <param name="nodeName"></param>
        /// <param name="xmlFilePath"></param>
        /// <returns></returns>
        public static XmlNodeInfor GetNode(string xmlFilePath, string nodeName, List<KeyValuePair<string, string>> conditions)
        {
            return (new XmlObjectEx()).GetNode(xmlFilePath, nodeName, conditions);
        }
        #endregion GetNode 查找节点

        #region AddNode增加节点
        /// <summary>
        /// 插入节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="parentName">父节点名称</param>
        /// <param name="xmlNodeInfor">xmlNodeInfor</param>
        /// <param name="isRepeat">重复性标识</param>
        public static void AddNode(string xmlFilePath, string parentName, XmlNodeInfor xmlNodeInfor, bool isRepeat)
        {
            (new XmlObjectEx()).AddNode(xmlFilePath, parentName, xmlNodeInfor, isRepeat);
        }

        /// <summary>
        /// 插入节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="parentName">父节点名称</param>
        /// <param name="xmlNodeInfor">xmlNodeInfor 包括该节点及其子节点</param>
        public static void AddNode(string xmlFilePath, string parentName, XmlNodeInfor xmlNodeInfor)
        {
            (new XmlObjectEx()).AddNode(xmlFilePath, parentName, xmlNodeInfor);
        }

        /// <summary>
        /// 插入节点，将节点插入到父亲节点符合条件的子节点中
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="parentName">父节点名称</param>
        /// <param name="condition">父节点子节点的条件</param>
        /// <param name="xmlNodeInfor">xmlNodeInfor 包括该节点及其子节点</param>
        public static void AddNode(string xmlFilePath, string parentName, KeyValuePair<string, string> condition, XmlNodeInfor xmlNodeInfor)
        {
            (new XmlObjectEx()).AddNode(xmlFilePath, parentName, condition, xmlNodeInfor);
        }

        /// <summary>
        /// 插入节点
        /// </summary>
        /// <param name="parentXmlNodeInfor">父节点</param>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="xmlNodeInfor">xmlNodeInfor</param>
        public static void AddNode(string xmlFilePath, XmlNodeInfor parentXmlNodeInfor, XmlNodeInfor xmlNodeInfor)
        {
            (new XmlObjectEx()).AddNode(xmlFilePath, parentXmlNodeInfor, xmlNodeInfor);
        }

        #endregion AddNode增加节点

        #region DeleteNode删除节点
        /// <summary>
        /// 删除满足节点名称和节点条件的节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="nodeName">节点名称</param>
        /// <param name="condition">节点名称</param>
        public static void DeleteNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition)
        {
            (new XmlObjectEx()).DeleteNode(xmlFilePath, nodeName, condition);
        }

        /// <summary>
        /// 删除满足节点名称和节点条件的节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="nodeName">节点名称</param>
        /// <param name="conditions">节点名称</param>
        public static void DeleteNode(string xmlFilePath, string nodeName, List<KeyValuePair<string, string>> conditions)
        {
            (new XmlObjectEx()).DeleteNode(xmlFilePath, nodeName, conditions);
        }

        /// <summary>
        /// RelplaceNode
        /// 如果节点的条件满足，则更新该节点的子节点和属性,xmlNodeInfor为新值
        /// 如果节点的条件不满足，则直接增加节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="nodeName">节点名称</param>
        /// <param name="condition">满足的条件</param>
        /// <param name="xmlNodeInfor">新值</param>
        public static void RelplaceNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition, XmlNodeInfor xmlNodeInfor)
        {
            (new XmlObjectEx()).RelplaceNode(xmlFilePath, nodeName, condition, xmlNodeInfor);
        }
        #endregion DeleteNode删除节点

        #region UpdateNode修改节点
        /// <summary>
        /// 根据条件修改节点的属性及子节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="nodeName">节点名称如item</param>
        /// <param name="xmlNodeInfor">节点的相关属性包括XmlNodeInfor的Attributes和ChildNoders集合值，该节点必须要有一个ChildNodes且name="name";Attributes[0]的为条件</param>
        public static bool UpdateNode(string xmlFilePath, string nodeName, XmlNodeInfor xmlNodeInfor)
        {
            return (new XmlObjectEx()).UpdateNode(xmlFilePath, nodeName, xmlNodeInfor);
        }

        /// <summary>
        /// 根据条件修改节点属性及子节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="nodeName">节点名称如item</param>
        /// <param name="condition">修改的条件 如：new KeyValuePair<string, string>("name", "模拟")</param>
        /// <param name="xmlNodeInfor">节点的相关属性包括XmlNodeInfor的Attributes和ChildNoders集合值，该节点必须要有一个ChildNodes且name="name" </param>
        public static void UpdateNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition, XmlNodeInfor xmlNodeInfor)
        {
            (new XmlObjectEx()).UpdateNode(xmlFilePath, nodeName, condition, xmlNodeInfor);
        }

        /// <summary>
        /// 根据条件修改节点属性及子节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="nodeName">节点名称如item</param>
        /// <param name="conditions">修改的条件 如：List<KeyValuePair<string, string>> conditions = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("name", "模拟") };</param>
        /// <param name="xmlNodeInfor">节点的相关属性包括XmlNodeInfor的Attributes和ChildNoders集合值，该节点必须要有一个ChildNodes且name="name"</param>
        public static void UpdateNode(string xmlFilePath, string nodeName, List<KeyValuePair<string, string>> conditions, XmlNodeInfor xmlNodeInfor)
        {
            (new XmlObjectEx()).UpdateNode(xmlFilePath, nodeName, conditions, xmlNodeInfor);
        }

        /// <summary>
        /// 修改某节点一个属性值由attributes.Key指定
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="nodeName">节点名称</param>
        /// <param name="attributes">节点属性与属性值KeyValuePair集合</param>
        public static void UpdateNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> attributes)
        {
            (new XmlObjectEx()).UpdateNode(xmlFilePath, nodeName, attributes);
        }

        /// <summary>
        /// 修改某节点一组子节点内容
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="nodeName">节点名称</param>
        /// <param name="childNodes">子节点xmlNodeInfor集合</param>
        public static void UpdateNode(string xmlFilePath, string nodeName, List<XmlNodeInfor> childNodes)
        {
            (new XmlObjectEx()).UpdateNode(xmlFilePath, nodeName, childNodes);
        }

        /// <summary>
        /// 更新符合条件的节点的条件节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="nodeName">节点名称</param>
        /// <param name="condition">节点条件</param>
        /// <param name="update">更新条件节点</param>
        public static void UpdateNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition, KeyValuePair<string, string> update)
        {
            (new XmlObjectEx()).UpdateNode(xmlFilePath, nodeName, condition, update);
        }

        /// <summary>
        /// 更新符合条件节点的子一个名称及值
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="parentName">父节点名称</param>
        /// <param name="nodeName">符合条件</param>
        /// <param name="condition">符合条件</param>
        /// <param name="nodeValue">新值</param>
        public static void UpdateNodes(string xmlFilePath, string parentName, string nodeName, KeyValuePair<string, string> condition, string nodeValue)
        {
            (new XmlObjectEx()).UpdateNodes(xmlFilePath, parentName, nodeName, condition, nodeValue);
        }

        /// <summary>
        /// 更新父节点的底下的一组子节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="parentName">父节点名称</param>
        /// <param name="childNodes">子节点</param>
        public static void UpdateNodes(string xmlFilePath, string parentName, List<XmlNodeInfor> childNodes)
        {
            (new XmlObjectEx()).UpdateNodes(xmlFilePath, parentName, childNodes);
        }

        /// <summary>
        /// 将XmlNode转化为XmlNodeInfor
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="isContainChildNode">是否把Xml子节点也转化为XmlNodeInfor</param>
        /// <returns>XmlNodeInfor</returns>
        public static XmlNodeInfor ConvertXmlNode(XmlNode xmlNode, bool isContainChildNode)
        {
            return (new XmlObjectEx()).ConvertXmlNode(xmlNode, isContainChildNode);
        }

        /// <summary>
        /// 删除满足节点名称和节点条件的节点
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <param name="nodeName">节点名称</param>
        public static void DeleteNode(string xmlFilePath, string nodeName)
        {
            (new XmlObjectEx()).DeleteNode(xmlFilePath, nodeName);
        }
        #endregion UpdateNode修改节点

        /// <summary>
        /// 用Xml架构验证XML文件是否合法
        /// </summary>
        /// <param name="xmlPath"></param>
        /// <param name="xmlSchemaPath"></param>
        /// <returns></returns>
        public static int validateXmlBySchema(string xmlPath, string xmlSchemaPath)
        {
            return new XmlObjectEx().validateXmlBySchema(xmlPath, xmlSchemaPath);
        }

        #region 私有：Load与Save

        /// <summary>
        /// 加载XML文件
        /// </summary>
        /// <param name="xmlFilePath">XML文件路径</param>
        /// <returns></returns>
        private static XmlDocument LoadXmlFile(string xmlFilePath)
        {
            return new XmlObjectEx().LoadXmlFile(xmlFilePath);
        }

        /// <summary>
        /// 保存XmlDocument到XML文件
        /// </summary>
        /// <param name="doc">XmlDocument对象</param>
        /// <param name="xmlFilePath">XML文件路径</param>
        public static void SaveXmlFile(ref XmlDocument doc, string xmlFilePath)
        {
            new XmlObjectEx().SaveXmlFile(ref doc, xmlFilePath);
        }
        #endregion 私有：Load与Save

        #region 私有：XmlNode与XmlElemnt互相转化和各种查询

        /// <summary>
        /// 将xmlNodeInfor转为XmlElemnt
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="xmlNodeInfor"></param>
        private static XmlElement ConvertXmlNode(XmlNodeInfor xmlNodeInfor, XmlDocument doc, bool isContainChildNode)
        {
            return new XmlObjectEx().ConvertXmlNode(xmlNodeInfor, doc, isContainChildNode);
        }

        /// <summary>
        /// 在XML文档中按节点名称查找某个节点
        /// </summary>
        /// <param name="doc">XmlDocument对象</param>
        /// <param name="nodeName">节点名称</param>
        private static XmlNode FindXmlNode(XmlDocument doc, string nodeName)
        {
            return new XmlObjectEx().FindXmlNode(doc, nodeName);
        }

        /// <summary>
        /// 从XmlDocument中查找符合条件的节点
        /// </summary>
        /// <param name="doc">XmlDocument对象</param>
        /// <param name="nodeName">节点名称</param>
        /// <param name="condition">特定条件</param>
        /// <returns></returns>
        private static XmlNode FindXmlNode(XmlDocument doc, string nodeName, KeyValuePair<string, string> condition)
        {
            return new XmlObjectEx().FindXmlNode(doc, nodeName, condition);
        }

        /// <summary>
        /// 从XmlDocument中按特定条件查找节点name="item" value="修改视频同步"
        /// </summary>
        /// <param name="doc">XmlDocument对象</param>
        /// <param name="xmlNodeInfor"></param>
        /// <returns></returns>
        private static XmlNode FindXmlNode(XmlDocument doc, XmlNodeInfor xmlNodeInfor)
        {
            return new XmlObjectEx().FindXmlNode(doc, xmlNodeInfor);
        }

        /// <summary>
        /// 从XmlDocument中查找符合条件的节点
        /// </summary>
        /// <param name="doc">XmlDocument对象</param>
        /// <param name="nodeName">节点名称</param>
        /// <param name="condition">特定条件</param>
        /// <returns></returns>
        private static List<XmlNode> FindXmlNodes(XmlDocument doc, string nodeName, KeyValuePair<string, string> condition)
        {
            return new XmlObjectEx().FindXmlNodes(doc, nodeName, condition);
        }

        /// <summary>
        /// 修改某XmlNode
        /// </summary>
        /// <param name="xmlEle">XmlNode</param>
        /// <param name="xmlNodeInfor">XmlNodeInfor</param>
        /// <param name="doc">XmlDocument</param>
        private static void UpdateXmlNode(XmlElement xmlEle, XmlNodeInfor xmlNodeInfor, XmlDocument doc)
        {
            new XmlObjectEx().UpdateXmlNode(xmlEle, xmlNodeInfor, doc);
        }

        /// <summary>
        /// 替换特定节点名为指定值(包括属性和所有子节点，不一定都用得到)
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="xmlEl"></param>
        /// <param name="xmlNodeInfor"></param>
        private static void ReplaceXmlNode(XmlDocument doc, XmlElement xmlEl, XmlNodeInfor xmlNodeInfor)
        {
            new XmlObjectEx().ReplaceXmlNode(doc, xmlEl, xmlNodeInfor);
        }

        public static void SerializableObject(string xmlPath, object obj)
        {
            new XmlObjectEx().SerializableObject(xmlPath, obj);
        }
        #endregion 私有：XmlNode与XmlElemnt互相转化和各种查询
    }
}
