/*
 * Reads and edits XML files through XmlNodeInfor, a tree of name, text value, attributes and
 * children. Nearly every public method loads the whole file with LoadXmlFile and finds elements by
 * tag name anywhere in the document through a FindXmlNode or FindXmlNodes overload. The two
 * ConvertXmlNode overloads convert between XmlNode and XmlNodeInfor, and edits write the document
 * back with SaveXmlFile. Each call works on a fresh load, so no document is held between calls;
 * the only instance state is the pair of fields used by schema validation. A lookup by tag name
 * returns the first match in document order unless the method collects all matches.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Utility;
using System.IO;
using System.Resources;
namespace Veltario.NVR.CommonLibrary.Biz
{
    public class XmlObject
    {
        /// <summary>
        /// Result of the current schema validation: 0 for valid, -1 once an error or exception is
        /// seen. validateXmlBySchema resets it and the validation event handler rewrites it, so it
        /// only means something during and right after that call.
        /// </summary>
        private int validateXmlRet = 0;
        /// <summary>
        /// Path of the file being validated, kept only so the event handler can put it in the log
        /// message.
        /// </summary>
        private string validateXmlPath = "";

        /// <summary>
        /// Returns the first element named nodeName at any depth, converted with its whole subtree,
        /// or null when the document has no such element.
        /// </summary>
        public XmlNodeInfor GetNode(string xmlFilePath, string nodeName)
        {
            XmlNodeInfor xmlNodeInfor = null;
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode xmlNode = FindXmlNode(doc, nodeName);

            if (xmlNode != null)
            {
                xmlNodeInfor = ConvertXmlNode(xmlNode, true);
            }

            return xmlNodeInfor;
        }

        /// <summary>
        /// Get all root node and return generic list.
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <returns></returns>
        public List<XmlNodeInfor> GetRootNodes(string xmlFilePath)
        {
            // Converts each direct child of the root element to an entry holding its name, text
            // and attributes, without descendants. ChildNodes is not filtered, so any text or
            // comment node directly under the root becomes an entry too.
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            List<XmlNodeInfor> xmlNodeInfors = new List<XmlNodeInfor>();

            XmlNodeList xmlNodeList = doc.DocumentElement.ChildNodes;
            XmlNodeInfor xmlNodeInfor;
            foreach (XmlNode node in xmlNodeList)
            {
                xmlNodeInfor = ConvertXmlNode(node, false);
                xmlNodeInfors.Add(xmlNodeInfor);
            }

            return xmlNodeInfors;
        }

        /// <summary>
        /// Get all root node and return generic list.
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public List<XmlNodeInfor> GetRootNodes(XmlDocument doc)
        {
            // Works like the path overload but on a document the caller has already loaded, so
            // nothing is read from disk.
            List<XmlNodeInfor> xmlNodeInfors = new List<XmlNodeInfor>();

            XmlNodeList xmlNodeList = doc.DocumentElement.ChildNodes;
            XmlNodeInfor xmlNodeInfor;
            foreach (XmlNode node in xmlNodeList)
            {
                xmlNodeInfor = ConvertXmlNode(node, false);
                xmlNodeInfors.Add(xmlNodeInfor);
            }

            return xmlNodeInfors;
        }

        /// <summary>
        /// Get the name of the top node.
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <returns></returns>
        public string GetTopNodeName(string xmlFilePath)
        {
            // Loads the file only to read the root element's name; a missing or malformed file
            // throws from LoadXmlFile.
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            return doc.DocumentElement.Name;
        }

        /// <summary>
        /// Get node by node name and return generic list.
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public List<XmlNodeInfor> GetRootNodes(string xmlFilePath, string nodeName)
        {
            // Lists the direct children of the first element named nodeName, each without
            // descendants. Returns an empty list when no element has that name.
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            List<XmlNodeInfor> xmlNodeInfors = new List<XmlNodeInfor>();

            XmlNode xmlNode = FindXmlNode(doc, nodeName);
            if (xmlNode != null)
            {
                foreach (XmlNode node in xmlNode.ChildNodes)
                {
                    xmlNodeInfors.Add(ConvertXmlNode(node, false));
                }
            }
            return xmlNodeInfors;
        }

        /// <summary>
        /// Get all node and return generic list.
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <returns></returns>
        public List<XmlNodeInfor> GetAllNodes(string xmlFilePath)
        {
            // Like GetRootNodes(path), but each child of the root is converted with its full
            // subtree, so the result mirrors the document below the root.
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            List<XmlNodeInfor> xmlNodeInfors = new List<XmlNodeInfor>();

            XmlNodeList xmlNodeList = doc.DocumentElement.ChildNodes;
            XmlNodeInfor xmlNodeInfor;
            foreach (XmlNode node in xmlNodeList)
            {
                xmlNodeInfor = ConvertXmlNode(node, true);
                xmlNodeInfors.Add(xmlNodeInfor);
            }

            return xmlNodeInfors;
        }

        /// <summary>
        /// Get node by node name and return generic list.
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public List<XmlNodeInfor> GetAllNodes(string xmlFilePath, string nodeName)
        {
            // Returns the children of the first element named nodeName, each with its full
            // subtree, or an empty list when no such element exists.
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            List<XmlNodeInfor> xmlNodeInfors = new List<XmlNodeInfor>();

            XmlNode xmlNode = FindXmlNode(doc, nodeName);
            if (xmlNode != null)
            {
                foreach (XmlNode node in xmlNode.ChildNodes)
                {
                    xmlNodeInfors.Add(ConvertXmlNode(node, true));
                }
            }
            return xmlNodeInfors;
        }

        /// <summary>
        /// Get node by node name and condition.
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <param name="nodeName"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public XmlNodeInfor GetNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition)
        {
            // Returns the first element named nodeName whose attribute condition.Key equals
            // condition.Value, converted with its subtree, or null.
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode xmlNode = FindXmlNode(doc, nodeName, condition);

            if (xmlNode == null)
                return null;

            return ConvertXmlNode(xmlNode, true);
        }

        /// <summary>
        /// Get node by node name and conditions.
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <param name="nodeName"></param>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public XmlNodeInfor GetNode(string xmlFilePath, string nodeName, List<KeyValuePair<string, string>> conditions)
        {
            // All conditions must hold together; an empty list matches the first element with that
            // name.
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode xmlNode = FindXmlNode(doc, nodeName, conditions);

            if (xmlNode == null)
                return null;

            return ConvertXmlNode(xmlNode, true);
        }

        /// <summary>
        /// Add a xml node.
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <param name="parentName"></param>
        /// <param name="xmlNodeInfor"></param>
        /// <param name="isRepeat"></param>
        public void AddNode(string xmlFilePath, string parentName, XmlNodeInfor xmlNodeInfor, bool isRepeat)
        {
            // The duplicate check runs over the whole document, not just the parent. When isRepeat
            // is false, the node is appended only if no element with the same name has exactly the
            // same attribute set, as tested by FindXmlNode with an XmlNodeInfor. The file is saved
            // whenever the parent exists, even if nothing was appended.
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode parentXmlNode = FindXmlNode(doc, parentName);

            if (parentXmlNode != null)
            {
                XmlElement childNode = ConvertXmlNode(xmlNodeInfor, doc, true);
                if (isRepeat || FindXmlNode(doc, xmlNodeInfor) == null)
                    parentXmlNode.AppendChild(childNode);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Add a xml node.
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <param name="parentName"></param>
        /// <param name="xmlNodeInfor"></param>
        public void AddNode(string xmlFilePath, string parentName, XmlNodeInfor xmlNodeInfor)
        {
            // Appends the node and its subtree under the first element named parentName with no
            // duplicate check. The file is left untouched when no such parent exists.
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode parentXmlNode = FindXmlNode(doc, parentName);

            if (parentXmlNode != null)
            {
                XmlElement childNode = ConvertXmlNode(xmlNodeInfor, doc, true);
                parentXmlNode.AppendChild(childNode);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Chooses the parent by attribute. For example, parentName "Group" with condition ("id",
        /// "2") picks the first Group element whose id is 2.
        /// </summary>
        public void AddNode(string xmlFilePath, string parentName, KeyValuePair<string, string> condition, XmlNodeInfor xmlNodeInfor)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode parentXmlNode = FindXmlNode(doc, parentName, condition);

            if (parentXmlNode != null)
            {
                XmlElement childNode = ConvertXmlNode(xmlNodeInfor, doc, true);
                parentXmlNode.AppendChild(childNode);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Chooses the parent as the first element whose name and complete attribute set equal
        /// parentXmlNodeInfor; its value and children play no part in the match.
        /// </summary>
        public void AddNode(string xmlFilePath, XmlNodeInfor parentXmlNodeInfor, XmlNodeInfor xmlNodeInfor)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode parentXmlNode = FindXmlNode(doc, parentXmlNodeInfor);

            if (parentXmlNode != null)
            {
                XmlElement childNode = ConvertXmlNode(xmlNodeInfor, doc, true);
                parentXmlNode.AppendChild(childNode);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Removes every element named nodeName whose condition attribute matches, wherever it
        /// sits, and saves the file even when nothing matched.
        /// </summary>
        public void DeleteNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            List<XmlNode> xmlNodes = FindXmlNodes(doc, nodeName, condition);

            // FindXmlNodes returns null rather than an empty list when no element has that name at
            // all.
            if (xmlNodes != null)
            {
                XmlNode parentXmlNode;
                foreach (XmlNode node in xmlNodes)
                {
                    parentXmlNode = node.ParentNode;
                    parentXmlNode.RemoveChild(node);
                }
            }

            SaveXmlFile(ref doc, xmlFilePath);
        }

        /// <summary>
        /// Only the first match is replaced. A missing match or a null xmlNodeInfor leaves the file
        /// unsaved.
        /// </summary>
        public void RelplaceNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition, XmlNodeInfor xmlNodeInfor)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode xmlNode = FindXmlNode(doc, nodeName, condition);

            if (xmlNode != null && xmlNodeInfor != null)
            {
                ReplaceXmlNode(doc, (XmlElement)xmlNode, xmlNodeInfor);
                SaveXmlFile(ref doc, xmlFilePath);
            }

        }

        /// <summary>
        /// Merges xmlNodeInfor into the first element named nodeName through UpdateXmlNode and
        /// saves only if that element exists.
        /// </summary>
        public void UpdateNode(string xmlFilePath, string nodeName, XmlNodeInfor xmlNodeInfor)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode xmlNode = FindXmlNode(doc, nodeName);
            if (xmlNode != null)
            {
                UpdateXmlNode((XmlElement)xmlNode, xmlNodeInfor, doc);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        public void UpdateNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition, XmlNodeInfor xmlNodeInfor)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode xmlNode = FindXmlNode(doc, nodeName, condition);

            if (xmlNode != null)
            {
                UpdateXmlNode((XmlElement)xmlNode, xmlNodeInfor, doc);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        public void UpdateNode(string xmlFilePath, string nodeName, List<KeyValuePair<string, string>> conditions, XmlNodeInfor xmlNodeInfor)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode xmlNode = FindXmlNode(doc, nodeName, conditions);

            if (xmlNode != null)
            {
                UpdateXmlNode((XmlElement)xmlNode, xmlNodeInfor, doc);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Sets or overwrites one attribute on the first element named nodeName; its other
        /// attributes stay as they are.
        /// </summary>
        public void UpdateNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> attributes)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode xmlNode = FindXmlNode(doc, nodeName);

            if (xmlNode != null)
            {
                XmlElement xmlEle = (XmlElement)xmlNode;
                xmlEle.SetAttribute(attributes.Key, attributes.Value);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Adds each entry that has no existing child with the same name and text under the first
        /// element named nodeName; entries already present are skipped.
        /// </summary>
        public void UpdateNode(string xmlFilePath, string nodeName, List<XmlNodeInfor> childNodes)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode parentNode = FindXmlNode(doc, nodeName);
            XmlNodeList xmlNodeList = parentNode.ChildNodes;

            bool isRepeat;
            foreach (XmlNodeInfor node in childNodes)
            {
                isRepeat = false;
                // xmlNodeList belongs to the document loaded at the top, while AddNode reloads and
                // saves the file for every entry. Entries added in this loop are therefore not
                // seen here, and two identical entries in childNodes are both added.
                foreach (XmlNode xmlNode in xmlNodeList)
                {
                    if (xmlNode.Name == node.NodeName && xmlNode.Name != "" && xmlNode.InnerText == node.NodeValue)
                    {
                        isRepeat = true;
                        break;
                    }
                }
                if (!isRepeat)
                {
                    // AddNode appends under the first element named nodeName in the file and
                    // writes the file once per added entry.
                    AddNode(xmlFilePath, nodeName, node);
                }
            }
        }

        /// <summary>
        /// Writes update as an attribute of the first element matching condition. For example,
        /// condition ("id","3") with update ("name","Lobby") sets name="Lobby" on the first element
        /// with id="3".
        /// </summary>
        public void UpdateNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition, KeyValuePair<string, string> update)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode xmlNode = FindXmlNode(doc, nodeName, condition);

            if (xmlNode != null)
            {
                XmlElement xmlEle = (XmlElement)xmlNode;
                xmlEle.SetAttribute(update.Key, update.Value);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Sets the text of every element named nodeName that matches condition, at any depth.
        /// Setting InnerText replaces any child elements of those nodes with plain text, and the
        /// file is saved only when at least one element matched.
        /// </summary>
        public void UpdateNodes(string xmlFilePath, string parentName, string nodeName, KeyValuePair<string, string> condition, string nodeValue)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            List<XmlNode> xmlNodeCollection = FindXmlNodes(doc, nodeName, condition);

            if (xmlNodeCollection != null && xmlNodeCollection.Count > 0)
            {
                XmlElement xmlEle;
                foreach (XmlNode xmlNode in xmlNodeCollection)
                {
                    xmlEle = (XmlElement)xmlNode;
                    xmlEle.InnerText = nodeValue;
                }
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Update child nodes of parent.
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <param name="parentName"></param>
        /// <param name="childNodes"></param>
        public void UpdateNodes(string xmlFilePath, string parentName, List<XmlNodeInfor> childNodes)
        {
            // Replaces all children of the first element named parentName with the given entries,
            // each converted with its subtree, then saves.
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode parentXmlNode = FindXmlNode(doc, parentName);

            if (parentXmlNode.ChildNodes != null)
            {
                XmlNode childNode;
                // The decrement and increment cancel out, so iIndex stays 0 and each pass removes
                // the current first child until the parent is empty.
                for (int iIndex = 0; iIndex < parentXmlNode.ChildNodes.Count; iIndex--, iIndex++)
                {
                    childNode = parentXmlNode.ChildNodes[iIndex];
                    parentXmlNode.RemoveChild(childNode);
                }
            }

            foreach (XmlNodeInfor xmlNodeInfor in childNodes)
            {
                parentXmlNode.AppendChild(ConvertXmlNode(xmlNodeInfor, doc, true));
            }

            SaveXmlFile(ref doc, xmlFilePath);
        }

        /// <summary>
        /// Builds an XmlNodeInfor from an XmlNode and copies every attribute. NodeValue is
        /// InnerText, which joins the text of all descendants, so it is blanked for elements named
        /// "data". With isContainChildNode the method recurses into children, skipping only #text
        /// and #significant-whitespace nodes; other node types, such as comments, are converted
        /// like elements.
        /// </summary>
        public XmlNodeInfor ConvertXmlNode(XmlNode xmlNode, bool isContainChildNode)
        {
            XmlAttributeCollection xmlAttributes = xmlNode.Attributes;
            XmlNodeInfor xmlNodeInfor = new XmlNodeInfor(xmlNode.Name, xmlNode.InnerText);

            if (xmlNodeInfor.NodeName.Equals("data"))
            {
                xmlNodeInfor.NodeValue = "";
            }

            for (int iIndex = 0; xmlAttributes != null && iIndex < xmlAttributes.Count; iIndex++)
            {
                xmlNodeInfor.AddProperty(xmlAttributes.Item(iIndex).Name, xmlAttributes.Item(iIndex).Value);
            }

            if (isContainChildNode)
            {
                XmlNodeInfor node;
                foreach (XmlNode n in xmlNode.ChildNodes)
                {
                    if (!n.Name.Equals("#text") && !n.Name.Equals("#significant-whitespace"))
                    {
                        node = ConvertXmlNode(n, isContainChildNode);
                        xmlNodeInfor.ChildNodes.Add(node);
                    }
                }
            }

            return xmlNodeInfor;
        }

        /// <summary>
        /// RemoveAll drops the children and attributes of the first element named nodeName but
        /// keeps the element itself, leaving an empty tag in the file.
        /// </summary>
        public void DeleteNode(string xmlFilePath, string nodeName)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode xmlNode = FindXmlNode(doc, nodeName);
            if (xmlNode != null)
            {
                xmlNode.RemoveAll();
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Validate the xml file against a schema.
        /// </summary>
        /// <param name="xmlPath">ServerList.xml</param>
        /// <param name="xmlSchemaPath">ServerList.xsd</param>
        /// <returns>0 on success, -1 on failure</returns>
        public int validateXmlBySchema(string xmlPath, string xmlSchemaPath)
        {
            // Both fields are reset first because the event handler reports through them rather
            // than through a return value.
            validateXmlRet = 0;
            validateXmlPath = xmlPath;
            XmlReader reader = null;
            try
            {
                XmlSchemaSet schemas = new XmlSchemaSet();
                // A null target namespace makes the schema set use the namespace declared in the
                // schema file.
                schemas.Add(null, xmlSchemaPath);
                // Configure validation.
                XmlReaderSettings settings = new XmlReaderSettings();
                // Validate the XML using the event handler.
                settings.ValidationEventHandler += new ValidationEventHandler(settings_ValidationEventHandler);
                // With a ValidationEventHandler attached, schema violations go to the handler
                // instead of being thrown, so only problems such as a missing file or malformed
                // XML reach the catch block. The file must be read to the end because validation
                // happens as the reader advances.
                settings.ValidationType = ValidationType.Schema;
                settings.Schemas = schemas;

                // Create the XmlReader object.
                reader = XmlReader.Create(xmlPath, settings);
                // Parse the file.
                while (reader.Read()) ;
            }
            catch (Exception e)
            {
                // Any exception, including a bad schema path, counts as a failed validation and is
                // only logged, not rethrown.
                validateXmlRet = -1;
                Outputer.WriteLog("[Jordan.Lee]", "Validate {0} is not right : {1}", validateXmlPath, e.ToString());
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            // Returns whatever the last validation event or exception left in the field, or 0 if
            // neither occurred.
            return validateXmlRet;
        }

        /// <summary>
        /// Opens the file, loads it into a new XmlDocument and closes the stream in every case.
        /// Every failure is rethrown, so callers get either a loaded document or an exception,
        /// never null. A missing file throws FileNotFoundException because of FileMode.Open.
        /// </summary>
        public XmlDocument LoadXmlFile(string xmlFilePath)
        {
            XmlDocument doc = null;
            FileStream fs = null;

            try
            {
                
                fs = new FileStream(xmlFilePath, FileMode.Open); 
                doc = new XmlDocument();
                // A null XmlResolver stops the document from fetching external resources such as
                // DTDs or entities during Load.
                doc.XmlResolver = null;
                doc.Load(fs);
            }
            catch (XmlException e)
            {
                doc = null;
                throw e;
            }
            catch (FileNotFoundException e)
            {
                doc = null;
                throw e;
            }
            catch (DirectoryNotFoundException e)
            {
                doc = null;
                throw e;
            }
            catch (Exception e)
            {
                doc = null;
                throw e;
            }
            finally
            {
                //let's close the stream
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }

            return doc;
        }

        /// <summary>
        /// Writes the whole document over the file at xmlFilePath; any save error goes back to the
        /// caller.
        /// </summary>
        public void SaveXmlFile(ref XmlDocument doc, string xmlFilePath)
        {
            try
            {
                doc.Save(xmlFilePath);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a new element owned by doc from an XmlNodeInfor. Attributes are set first, then
        /// text, then children, so the text comes before the child elements. An empty NodeValue
        /// adds no text node.
        /// </summary>
        public XmlElement ConvertXmlNode(XmlNodeInfor xmlNodeInfor, XmlDocument doc, bool isContainChildNode)
        {
            XmlElement xmlEle = doc.CreateElement(xmlNodeInfor.NodeName);

            foreach (KeyValuePair<string, string> property in xmlNodeInfor.Properties)
            {
                xmlEle.SetAttribute(property.Key, property.Value);
            }

            if (xmlNodeInfor.NodeValue != string.Empty)
                xmlEle.InnerText = xmlNodeInfor.NodeValue;

            if (isContainChildNode)
            {
                foreach (XmlNodeInfor childNode in xmlNodeInfor.ChildNodes)
                {
                    xmlEle.AppendChild(ConvertXmlNode(childNode, doc, isContainChildNode));
                }
            }
            return xmlEle;
        }

        /// <summary>
        /// GetElementsByTagName searches the whole document in document order, so this returns the
        /// first element with that name at any depth, or null.
        /// </summary>
        public XmlNode FindXmlNode(XmlDocument doc, string nodeName)
        {
            if (doc.GetElementsByTagName(nodeName).Count == 0)
                return null;

            XmlElement xmlEle = (XmlElement)doc.GetElementsByTagName(nodeName)[0];

            return xmlEle;
        }

        /// <summary>
        /// GetAttribute returns an empty string for a missing attribute, so a condition with an
        /// empty value also matches elements without that attribute. For example, with &lt;cam
        /// id="1"/&gt;&lt;cam id="3"/&gt;, condition ("id","3") returns the second element.
        /// </summary>
        public XmlNode FindXmlNode(XmlDocument doc, string nodeName, KeyValuePair<string, string> condition)
        {
            XmlNode xmlNode = null;
            string key = condition.Key;
            string value = condition.Value;

            if (doc.GetElementsByTagName(nodeName).Count == 0)
            {
                return null;
            }

            // The tag-name list is queried again on each pass, and the loop stops at the first
            // match.
            for (int iIndex = 0; iIndex < doc.GetElementsByTagName(nodeName).Count; iIndex++)
            {
                XmlElement xmlEle = (XmlElement)doc.GetElementsByTagName(nodeName)[iIndex];
                if (xmlEle.GetAttribute(key).Equals(value))
                {
                    xmlNode = xmlEle;
                    break;
                }
            }

            return xmlNode;
        }

        /// <summary>
        /// Copies keys and values into parallel arrays, then tests each element named nodeName
        /// against all of them. Returns the first element that passes every condition.
        /// </summary>
        public XmlNode FindXmlNode(XmlDocument doc, string nodeName, List<KeyValuePair<string, string>> conditions)
        {
            XmlNode xmlNode = null;
            string[] keys = new string[conditions.Count];
            string[] values = new string[conditions.Count];

            for (int iIndex = 0; iIndex < conditions.Count; iIndex++)
            {
                KeyValuePair<string, string> pair = conditions[iIndex];
                keys[iIndex] = pair.Key;
                values[iIndex] = pair.Value;
            }

            if (doc.GetElementsByTagName(nodeName).Count == 0)
            {
                return null;
            }

            for (int iIndex = 0; iIndex < doc.GetElementsByTagName(nodeName).Count; iIndex++)
            {
                XmlElement xmlEle = (XmlElement)doc.GetElementsByTagName(nodeName)[iIndex];
                bool match = true;

                for (int jIndex = 0; jIndex < conditions.Count; jIndex++)
                {
                    string key = keys[jIndex];
                    string value = values[jIndex];

                    if (!xmlEle.GetAttribute(key).Equals(value))
                    {
                        match = false;
                        break;
                    }
                }
                if (match)
                {
                    xmlNode = xmlEle;
                    break;
                }
            }

            return xmlNode;
        }

        /// <summary>
        /// Matches an element whose name equals NodeName and whose attributes are exactly the
        /// entry's Properties: the same count, with every attribute present and equal in value.
        /// Properties {id=1} match &lt;cam id="1"/&gt; but not &lt;cam id="1" name="a"/&gt;. Node
        /// text and children are ignored.
        /// </summary>
        public XmlNode FindXmlNode(XmlDocument doc, XmlNodeInfor xmlNodeInfor)
        {
            if (doc.GetElementsByTagName(xmlNodeInfor.NodeName).Count == 0)
                return null;

            foreach (XmlElement xmlEle in doc.GetElementsByTagName(xmlNodeInfor.NodeName))
            {
                bool isMatch = xmlEle.Attributes.Count == xmlNodeInfor.Properties.Count;
                XmlAttributeCollection xmlAttrs = xmlEle.Attributes;

                for (int iIndex = 0; iIndex < xmlAttrs.Count; iIndex++)
                {
                    if (!xmlNodeInfor.Properties.ContainsKey(xmlAttrs[iIndex].Name) || xmlNodeInfor.Properties[xmlAttrs[iIndex].Name] != xmlAttrs[iIndex].Value)
                    {
                        isMatch = false;
                        break;
                    }
                }
                if (isMatch)
                {
                    return xmlEle;
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every element with that name whose condition attribute matches, in document
        /// order. Returns null when no element has the name, but an empty list when such elements
        /// exist and none match.
        /// </summary>
        public List<XmlNode> FindXmlNodes(XmlDocument doc, string nodeName, KeyValuePair<string, string> condition)
        {
            List<XmlNode> xmlNodeCollection = new List<XmlNode>();

            if (doc.GetElementsByTagName(nodeName).Count == 0)
            {
                return null;
            }

            for (int iIndex = 0; iIndex < doc.GetElementsByTagName(nodeName).Count; iIndex++)
            {
                XmlElement xmlEle = (XmlElement)doc.GetElementsByTagName(nodeName)[iIndex];
                if (xmlEle.GetAttribute(condition.Key).Equals(condition.Value))
                {
                    xmlNodeCollection.Add(xmlEle);
                }
            }

            return xmlNodeCollection;
        }

        /// <summary>
        /// An element is kept only when every condition matches. Returns null or an empty list in
        /// the same cases as the single-condition overload.
        /// </summary>
        public List<XmlNode> FindXmlNodes(XmlDocument doc, string nodeName, List<KeyValuePair<string, string>> conditions)
        {
            string[] keys = new string[conditions.Count];
            string[] values = new string[conditions.Count];

            for (int iIndex = 0; iIndex < conditions.Count; iIndex++)
            {
                KeyValuePair<string, string> pair = conditions[iIndex];
                keys[iIndex] = pair.Key;
                values[iIndex] = pair.Value;
            }

            List<XmlNode> xmlNodeCollection = new List<XmlNode>();


            if (doc.GetElementsByTagName(nodeName).Count == 0)
            {
                return null;
            }

            for (int iIndex = 0; iIndex < doc.GetElementsByTagName(nodeName).Count; iIndex++)
            {
                XmlElement xmlEle = (XmlElement)doc.GetElementsByTagName(nodeName)[iIndex];
                bool match = true;

                for (int jIndex = 0; jIndex < conditions.Count; jIndex++)
                {
                    string key = keys[jIndex];
                    string value = values[jIndex];

                    if (!xmlEle.GetAttribute(key).Equals(value))
                    {
                        match = false;
                        break;
                    }
                }
                if (match)
                {
                    xmlNodeCollection.Add(xmlEle);
                }
            }

            return xmlNodeCollection;
        }

        /// <summary>
        /// To update xml node attribute and value and remove child.
        /// </summary>
        /// <param name="xmlEle"></param>
        /// <param name="xmlNodeInfor"></param>
        public void UpdateXmlNode(XmlElement xmlEle, XmlNodeInfor xmlNodeInfor, XmlDocument doc)
        {
            // Merges an XmlNodeInfor into an existing element. Setting InnerText replaces every
            // existing child with one text node, which is why it runs only when the text differs.
            if (xmlEle.InnerText != xmlNodeInfor.NodeValue)
                xmlEle.InnerText = xmlNodeInfor.NodeValue;

            KeyValuePair<string, string> attribute;
            // Attributes are added or changed but never removed; an attribute absent from
            // Properties stays on the element.
            foreach (KeyValuePair<string, string> property in xmlNodeInfor.Properties)
            {
                attribute = property;
                if (!xmlEle.GetAttribute(attribute.Key).Equals(attribute.Value))
                    xmlEle.SetAttribute(attribute.Key, attribute.Value);
            }

            for (int iIndex = 0; iIndex < xmlNodeInfor.ChildNodes.Count; iIndex++)
            {
                XmlNodeInfor childNodeInfor = xmlNodeInfor.ChildNodes[iIndex];

                // An entry flagged Delete removes the first child of xmlEle that has the same name
                // and all the entry's properties. The entry is also taken out of
                // xmlNodeInfor.ChildNodes, so the caller's object changes.
                if (childNodeInfor.Delete)
                {
                    for (int jIndex = 0; jIndex < xmlEle.ChildNodes.Count; jIndex++)
                    {
                        XmlElement childXmlEle = (XmlElement)xmlEle.ChildNodes[jIndex];

                        if (childXmlEle.Name == childNodeInfor.NodeName)
                        {
                            bool match = true;

                            foreach (KeyValuePair<string, string> property in childNodeInfor.Properties)
                            {
                                attribute = property;
                                if (!childXmlEle.GetAttribute(attribute.Key).Equals(attribute.Value))
                                {
                                    match = false;
                                    break;
                                }
                            }
                            if (match)
                            {
                                xmlEle.RemoveChild(xmlEle.ChildNodes[jIndex]);
                                xmlNodeInfor.ChildNodes.RemoveAt(iIndex);
                                // Stepping back stops the next entry, which has moved into this
                                // slot, from being skipped. With entries [A (delete), B], removing
                                // A puts B at index 0, and the loop visits index 0 again.
                                iIndex--;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Other entries are matched to element children by position: entry i updates
                    // child i. XmlNodeList returns null past its end; in that case a new element
                    // with the entry's name, text and attributes is appended before recursing.
                    if (xmlEle.ChildNodes[iIndex] == null)
                    {
                        XmlElement child = doc.CreateElement(childNodeInfor.NodeName);
                        if (!string.IsNullOrEmpty(childNodeInfor.NodeValue))
                            child.InnerText = childNodeInfor.NodeValue;

                        foreach (KeyValuePair<string, string> property in childNodeInfor.Properties)
                        {
                            attribute = property;
                            child.SetAttribute(attribute.Key, attribute.Value);
                        }

                        xmlEle.AppendChild(child);
                    }
                    UpdateXmlNode((XmlElement)xmlEle.ChildNodes[iIndex], childNodeInfor, doc);
                }
            }
        }

        /// <summary>
        /// RemoveAll clears the element's attributes and children, so the element keeps only its
        /// name. It is then rebuilt from xmlNodeInfor: text, then attributes, then each child
        /// subtree.
        /// </summary>
        public void ReplaceXmlNode(XmlDocument doc, XmlElement xmlEl, XmlNodeInfor xmlNodeInfor)
        {
            xmlEl.RemoveAll();

            if (xmlEl.InnerText != xmlNodeInfor.NodeValue)
                xmlEl.InnerText = xmlNodeInfor.NodeValue;

            foreach (KeyValuePair<string, string> attribute in xmlNodeInfor.Properties)
            {
                xmlEl.SetAttribute(attribute.Key, attribute.Value);
            }

            foreach (XmlNodeInfor childNodeInfor in xmlNodeInfor.ChildNodes)
            {
                xmlEl.AppendChild(ConvertXmlNode(childNodeInfor, doc, true));
            }
        }

        /// <summary>
        /// Warnings set the result to 0, and errors set it to -1 and are logged; each event
        /// overwrites the previous value.
        /// </summary>
        private void settings_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            if (e.Severity == XmlSeverityType.Warning)
            {

                validateXmlRet = 0;
            }
            else
            {
                validateXmlRet = -1;
                Outputer.WriteLog("[Jordan.Lee]", "Validate {0} is not right : {1}", validateXmlPath, e.Message.ToString());
            }
        }

        /// <summary>
        /// Serializes obj with an XmlSerializer for its runtime type and writes it to xmlPath,
        /// replacing any existing file. Failures, including a null obj, are logged and rethrown.
        /// </summary>
        public void SerializableObject(string xmlPath, object obj)
        {
            FileStream file = null;
            try
            {
                // The object is written to memory first: a failure leaves the existing file as it was.
                System.Xml.Serialization.XmlSerializer schedSerial = new System.Xml.Serialization.XmlSerializer(obj.GetType());
                MemoryStream buffer = new MemoryStream();
                schedSerial.Serialize(buffer, obj);

                if (System.IO.File.Exists(xmlPath))
                    System.IO.File.Delete(xmlPath);

                file = System.IO.File.Create(xmlPath);
                buffer.WriteTo(file);
                file.Close();
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Jordan.Lee#XmlUtil]", e);
                throw;
            }
            finally
            {
                if (file != null) file.Close();
            }
        }


    }
}
