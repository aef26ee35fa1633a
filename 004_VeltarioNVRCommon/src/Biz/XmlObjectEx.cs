/*
 * Wraps an XML configuration store so that each load can recover from a damaged or missing file
 * and each save also writes a backup copy. LoadXmlFile catches parse and missing-file errors,
 * restores the file from the ConfigBake backup folder, from the product's source Config folder, or
 * by rebuilding a default document, then parses again. Every query and edit method below loads the
 * file, works on that in-memory document and, for edits, calls SaveXmlFile, so each backup always
 * follows the last save. All members hide their base versions with new rather than overriding
 * them, so calls made through a reference typed as XmlObject reach the base methods without
 * recovery or backup.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CommonLibrary.Utility;
using System.Threading;
namespace Veltario.NVR.Common.Biz
{
    /// <summary>
    /// File-backed XML helper whose edits each run as load, change, save; no document is cached
    /// between calls, so every method reads the current file from disk.
    /// </summary>
    public class XmlObjectEx : XmlObject
    {
        #region XmlObject 成员

        /// <summary>
        /// Returns the parsed document, or null when recovery fails or when four recoveries in a
        /// row still leave the file unparseable. Other exception types are rethrown unchanged.
        /// </summary>
        public new XmlDocument LoadXmlFile(string xmlFilePath)
        {
            // Counts recoveries. When a recovery succeeds the loop parses again; at i == 3 a
            // further success returns null instead, so at most four restores are tried.
            int i = 0;
            bool issuccess;
            XmlDocument doc = null;
            while (true)
            {
                // Both are reset each pass so a failed retry cannot return the document or flag
                // from an earlier pass.
                issuccess = false;
                doc = null;
                try
                {
                    doc = base.LoadXmlFile(xmlFilePath);
                }
                catch (XmlException)
                {
                    // Takes the text after the last '\' or '/'; with no separator LastIndexOfAny
                    // gives -1, so +1 keeps the whole string, e.g. "C:\cfg\Layout.xml" gives
                    // "Layout.xml".
                    string fileName = xmlFilePath.Substring(xmlFilePath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
                    // No separator is inserted before "ConfigBake\", so ConfigPath is expected to
                    // end with one.
                    string bakupFilepath = Environments.ConfigPath + "ConfigBake\\" + fileName;
                    if (File.Exists(bakupFilepath))
                    {
                        bool error = false;
                        FileStream filestream = null;
                        try
                        {
                            // The backup is parsed first only to check that it is valid XML; the
                            // parsed document is thrown away and the file is copied over the
                            // damaged one below.
                            filestream = new FileStream(bakupFilepath, FileMode.Open);
                            XmlDocument xmlDoc = new XmlDocument();
                            // A null resolver keeps the check from fetching external DTDs or
                            // entities named in the backup.
                            xmlDoc.XmlResolver = null;
                            xmlDoc.Load(filestream);
                        }
                        catch (XmlException)
                        {
                            Outputer.WriteLog("[Sam.Lee@XmlObjectEx]",
                                  "Bake File {0} is error", bakupFilepath);
                            error = true;
                        }
                        finally
                        {
                            if (filestream != null)
                            {
                                filestream.Close();
                                filestream.Dispose();
                                filestream = null;
                            }
                            // The restore choice sits in finally so it runs after the stream is
                            // closed; File.Copy on an open backup could otherwise hit a sharing
                            // conflict.
                            if (!error)
                            {
                                Outputer.WriteLog("[Sam.Lee@XmlObjectEx]",
                                "Restore From {0}", bakupFilepath);
                                File.Copy(bakupFilepath,
                                xmlFilePath, true);
                                issuccess = true;
                            }
                            else if (copySouceFileToConfigPath(fileName, xmlFilePath))
                            {
                                issuccess = true;
                            }
                            else
                            {
                                // ReBuildXmlFile only knows lastPath.xml and Layout.xml; for any
                                // other name it returns false, the loop ends and null is returned.
                                if (ReBuildXmlFile(xmlFilePath))
                                {
                                    issuccess = true;
                                }
                            }
                        }
                    }
                    else if (copySouceFileToConfigPath(fileName, xmlFilePath))
                    {
                        issuccess = true;
                    }
                    else
                    {
                        if (ReBuildXmlFile(xmlFilePath))
                        {
                            issuccess = true;
                        }
                    }
                }


                catch (FileNotFoundException)
                {
                    // A missing file is restored from backup or source but never rebuilt, so the
                    // default content below is only written for files that exist but fail to
                    // parse.
                    string fileName = xmlFilePath.Substring(xmlFilePath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
                    string bakupFilepath = Environments.ConfigPath + "ConfigBake\\" + fileName;
                    if (File.Exists(bakupFilepath))
                    {
                        Outputer.WriteLog("[Sam.Lee@XmlObjectEx]",
                        "Restore From {0}", bakupFilepath);
                        File.Copy(bakupFilepath,
                        xmlFilePath, true);
                        issuccess = true;
                    }
                    else if (copySouceFileToConfigPath(fileName, xmlFilePath))
                    {
                        issuccess = true;
                    }
                }
                catch (DirectoryNotFoundException)
                {
                    string fileName = xmlFilePath.Substring(xmlFilePath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
                    // Directory part of the path, i.e. everything before the last separator.
                    string dir = xmlFilePath.Substring(0, xmlFilePath.LastIndexOfAny(new[] { '\\', '/' }));
                    // Keeps trying to create the folder every two seconds until it succeeds; this
                    // call blocks for as long as creation keeps failing.
                    bool e = true;
                    while (e)
                    {
                        try
                        {
                            if (!Directory.Exists(dir))
                                Directory.CreateDirectory(dir);
                            e = false;
                        }
                        catch (Exception ex)
                        {
                            Outputer.WriteLog("XmlObjectEx IOException", ex);
                            Thread.Sleep(2000);
                        }
                    }
                    // Only looks for a backup file when the backup folder itself exists; otherwise
                    // the source copy is the only fallback.
                    if (Directory.Exists(Environments.ConfigPath + "ConfigBake\\"))
                    {
                        string bakupFilepath = Environments.ConfigPath + "ConfigBake\\" + fileName;
                        if (File.Exists(bakupFilepath))
                        {
                            Outputer.WriteLog("[Sam.Lee@XmlObjectEx]",
                                            "Restore From {0}", bakupFilepath);
                            File.Copy(bakupFilepath,
                            xmlFilePath, true);
                            issuccess = true;
                        }
                        else if (copySouceFileToConfigPath(fileName, xmlFilePath))
                        {
                            issuccess = true;
                        }
                    }
                    else if (copySouceFileToConfigPath(fileName, xmlFilePath))
                    {
                        issuccess = true;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                // issuccess stays false both on a clean parse and on a failed recovery; in the
                // first case doc holds the result, in the second it is null.
                if (!issuccess)
                    break;
                if (i >= 3)
                    return null;
                i++;
            }
            return doc;
        }

        /// <summary>
        /// Writes the document, then copies the saved file into ConfigBake so LoadXmlFile can later
        /// restore it. The folder is created on first use.
        /// </summary>
        public new void SaveXmlFile(ref XmlDocument doc, string xmlFilePath)
        {
            base.SaveXmlFile(ref doc, xmlFilePath);
            string fileName = xmlFilePath.Substring(xmlFilePath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            if (!Directory.Exists(Environments.ConfigPath + "ConfigBake\\"))
            {
                Directory.CreateDirectory(Environments.ConfigPath + "ConfigBake\\");
            }
            string bakupFilepath = Environments.ConfigPath + "ConfigBake\\" + fileName;
            // The copy is skipped if the base save left no file at the path.
            if (File.Exists(xmlFilePath))
            {
                File.Copy(xmlFilePath, bakupFilepath, true);
                // For the SMR and NVR series, StepControl.xml is also pushed into the product's
                // source Config folder and its ConfigBake sibling, the same folder
                // copySouceFileToConfigPath restores from.
                if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
                {
                    // Substring test on the lower-cased full path, so any path that contains the
                    // name, in any case, matches.
                    if (xmlFilePath.ToLower().Contains("StepControl.xml".ToLower()))
                    {
                        Outputer.WriteLog("[Sam.Lee@XmlObjectEx]", "Bake SetupControl.xml File {0}", xmlFilePath);
                        string location = Environments.AppPath;
                        // A trailing '\' is forced so the first trim below only drops that
                        // separator. For AppPath "D:\App\Bin": "D:\App\Bin\" becomes "D:\App\Bin",
                        // then "D:\App", giving source folder "D:\App\Config\<ProductModle>
                        // Client\Config\".
                        if (!location.EndsWith("\\")) location += "\\";
                        string locationTemp = location;
                        locationTemp = locationTemp.Substring(0, locationTemp.LastIndexOfAny(new[] { '\\', '/' }));
                        locationTemp = locationTemp.Substring(0, locationTemp.LastIndexOfAny(new[] { '\\', '/' }));
                        string soureceDir = string.Format("{0}\\Config\\{1} Client\\Config\\", locationTemp, Environments.ProductModle);
                        string bakedir = string.Format("{0}\\Config\\{1} Client\\ConfigBake\\", locationTemp, Environments.ProductModle);

                        string bakFilePath = soureceDir + "StepControl.xml";
                        string bakFileBakPath = bakedir + "StepControl.xml";
                        Outputer.WriteLog("[Sam.Lee@XmlObjectEx]", "Bake SetupControl.xml File {0} to {1}", xmlFilePath, bakFilePath);
                        Outputer.WriteLog("[Sam.Lee@XmlObjectEx]", "Bake SetupControl.xml File {0} to {1}", xmlFilePath, bakFileBakPath);

                        // CreateDirectory does nothing when the folder already exists, so no check
                        // is needed before copying.
                        Directory.CreateDirectory(soureceDir);
                        Directory.CreateDirectory(bakedir);
                        File.Copy(xmlFilePath, bakFilePath, true);
                        File.Copy(xmlFilePath, bakFileBakPath, true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first element with the given tag, with its whole subtree converted, or null
        /// if there is none.
        /// </summary>
        public new XmlNodeInfor GetNode(string xmlFilePath, string nodeName)
        {
            XmlNodeInfor nodeInfor = null;
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode node = FindXmlNode(doc, nodeName);
            if (node != null)
            {
                nodeInfor = ConvertXmlNode(node, true);
            }
            return nodeInfor;
        }

        /// <summary>
        /// Converts only the direct children of the document element, with their attributes and
        /// inner text but without nested children.
        /// </summary>
        public new List<XmlNodeInfor> GetRootNodes(string xmlFilePath)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            List<XmlNodeInfor> nodeList = new List<XmlNodeInfor>();
            XmlNodeList childNodes = doc.DocumentElement.ChildNodes;
            XmlNodeInfor nodeInfor;
            foreach (XmlNode node in childNodes)
            {
                nodeInfor = ConvertXmlNode(node, false);
                nodeList.Add(nodeInfor);
            }
            return nodeList;
        }

        /// <summary>
        /// Same as the path overload but works on a document the caller already holds, so nothing
        /// is read from disk.
        /// </summary>
        public new List<XmlNodeInfor> GetRootNodes(XmlDocument doc)
        {
            List<XmlNodeInfor> nodeList = new List<XmlNodeInfor>();
            XmlNodeList childNodes = doc.DocumentElement.ChildNodes;
            XmlNodeInfor nodeInfor;
            foreach (XmlNode node in childNodes)
            {
                nodeInfor = ConvertXmlNode(node, false);
                nodeList.Add(nodeInfor);
            }
            return nodeList;
        }

        /// <summary>
        /// Name of the document element after the file is loaded, with any recovery that needs.
        /// </summary>
        public new string GetTopNodeName(string xmlFilePath)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            return doc.DocumentElement.Name;

        }

        /// <summary>
        /// Direct children of the first element named nodeName, flat; an empty list when no such
        /// element exists.
        /// </summary>
        public new List<XmlNodeInfor> GetRootNodes(string xmlFilePath, string nodeName)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            List<XmlNodeInfor> nodeList = new List<XmlNodeInfor>();
            XmlNode rootNode = FindXmlNode(doc, nodeName);
            if (rootNode != null)
            {
                foreach (XmlNode node in rootNode.ChildNodes)
                {
                    nodeList.Add(ConvertXmlNode(node, false));
                }
            }
            return nodeList;
        }

        /// <summary>
        /// Like GetRootNodes, but each child carries its full subtree.
        /// </summary>
        public new List<XmlNodeInfor> GetAllNodes(string xmlFilePath)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            List<XmlNodeInfor> nodeList = new List<XmlNodeInfor>();
            XmlNodeList childNodes = doc.DocumentElement.ChildNodes;
            XmlNodeInfor nodeInfor;
            foreach (XmlNode node in childNodes)
            {
                nodeInfor = ConvertXmlNode(node, true);
                nodeList.Add(nodeInfor);
            }
            return nodeList;
        }

        /// <summary>
        /// Full subtrees of the children of the first element named nodeName; an empty list when
        /// that element is missing.
        /// </summary>
        public new List<XmlNodeInfor> GetAllNodes(string xmlFilePath, string nodeName)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            List<XmlNodeInfor> nodeList = new List<XmlNodeInfor>();
            XmlNode nodeFind = FindXmlNode(doc, nodeName);
            if (nodeFind != null)
            {
                foreach (XmlNode node in nodeFind.ChildNodes)
                {
                    nodeList.Add(ConvertXmlNode(node, true));
                }
            }
            return nodeList;
        }

        /// <summary>
        /// First element with the tag whose attribute equals the condition value, converted with
        /// its subtree; null if none matches.
        /// </summary>
        public new XmlNodeInfor GetNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode node = FindXmlNode(doc, nodeName, condition);
            if (node == null) return null;
            return ConvertXmlNode(node, true);
        }

        /// <summary>
        /// Every condition must match (logical AND); see the matching rules in FindXmlNode.
        /// </summary>
        public new XmlNodeInfor GetNode(string xmlFilePath, string nodeName, List<KeyValuePair<string, string>> conditions)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            XmlNode node = FindXmlNode(doc, nodeName, conditions);
            if (node == null) return null;
            return ConvertXmlNode(node, true);
        }

        /// <summary>
        /// With isRepeat false the child is added only when no element with the same name is
        /// matched by FindXmlNode(doc, infor). The file is saved whichever way that check goes, as
        /// long as the parent exists.
        /// </summary>
        public new void AddNode(string xmlFilePath, string parentName, XmlNodeInfor xmlNodeInfor, bool isRepeat)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            System.Xml.XmlNode parentNode = FindXmlNode(doc, parentName);
            if (parentNode != null)
            {
                System.Xml.XmlElement element = ConvertXmlNode(xmlNodeInfor, doc, true);
                // The element is built before the check even when it is not appended; an
                // unattached element does not change the saved document.
                if (isRepeat || FindXmlNode(doc, xmlNodeInfor) == null)
                    parentNode.AppendChild(element);
                this.SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Always appends under the first element named parentName, so duplicates are possible;
        /// nothing is written when the parent is missing.
        /// </summary>
        public new void AddNode(string xmlFilePath, string parentName, XmlNodeInfor xmlNodeInfor)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            System.Xml.XmlNode parentNode = FindXmlNode(doc, parentName);
            if (parentNode != null)
            {
                System.Xml.XmlElement element = ConvertXmlNode(xmlNodeInfor, doc, true);
                parentNode.AppendChild(element);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// The parent is the first element of that name whose attribute matches the condition.
        /// </summary>
        public new void AddNode(string xmlFilePath, string parentName, KeyValuePair<string, string> condition, XmlNodeInfor xmlNodeInfor)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            System.Xml.XmlNode parentNode = FindXmlNode(doc, parentName, condition);
            if (parentNode != null)
            {
                System.Xml.XmlElement element = ConvertXmlNode(xmlNodeInfor, doc, true);
                parentNode.AppendChild(element);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// The parent is the first element whose own attributes all appear in the parent infor's
        /// Properties with equal values.
        /// </summary>
        public new void AddNode(string xmlFilePath, XmlNodeInfor parentXmlNodeInfor, XmlNodeInfor xmlNodeInfor)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            System.Xml.XmlNode parentNode = FindXmlNode(doc, parentXmlNodeInfor);
            if (parentNode != null)
            {
                System.Xml.XmlElement element = ConvertXmlNode(xmlNodeInfor, doc, true);
                parentNode.AppendChild(element);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// FindXmlNodes returns a List, not the live XmlNodeList, so removing nodes inside the loop
        /// does not skip any. The file is saved even when nothing matched.
        /// </summary>
        public new void DeleteNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            List<XmlNode> nodeToDelete = FindXmlNodes(doc, nodeName, condition);
            // null means no element had that tag name at all; an empty list means some did but
            // none matched.
            if (nodeToDelete != null)
            {
                System.Xml.XmlNode parentNode;
                foreach (XmlNode node in nodeToDelete)
                {
                    parentNode = node.ParentNode;
                    parentNode.RemoveChild(node);
                }
            }
            SaveXmlFile(ref doc, xmlFilePath);
        }

        /// <summary>
        /// Removes every element of the tag that matches all conditions, then saves.
        /// </summary>
        public new void DeleteNode(string xmlFilePath, string nodeName, List<KeyValuePair<string, string>> conditions)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            List<XmlNode> nodeToDelete = FindXmlNodes(doc, nodeName, conditions);
            if (nodeToDelete != null)
            {
                System.Xml.XmlNode parentNode;
                foreach (XmlNode node in nodeToDelete)
                {
                    parentNode = node.ParentNode;
                    parentNode.RemoveChild(node);
                }
            }
            SaveXmlFile(ref doc, xmlFilePath);
        }

        /// <summary>
        /// Replaces the content and attributes of the first matching element in place; a null infor
        /// leaves the file untouched.
        /// </summary>
        public new void RelplaceNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition, XmlNodeInfor xmlNodeInfor)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            System.Xml.XmlNode nodeToUpdate = FindXmlNode(doc, nodeName, condition);
            if (nodeToUpdate != null && xmlNodeInfor != null)
            {
                ReplaceXmlNode(doc, (XmlElement)nodeToUpdate, xmlNodeInfor);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Merges the infor into the first element named nodeName and returns whether that element
        /// was found.
        /// </summary>
        public new bool UpdateNode(string xmlFilePath, string nodeName, XmlNodeInfor xmlNodeInfor)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            System.Xml.XmlNode nodeToUpdate = FindXmlNode(doc, nodeName);
            if (nodeToUpdate != null)
            {
                UpdateXmlNode((XmlElement)nodeToUpdate, xmlNodeInfor, doc);
                SaveXmlFile(ref doc, xmlFilePath);
            }
            return nodeToUpdate != null;
        }

        /// <summary>
        /// Merge as above, with the target chosen by one attribute condition.
        /// </summary>
        public new void UpdateNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition, XmlNodeInfor xmlNodeInfor)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            System.Xml.XmlNode nodeToUpdate = FindXmlNode(doc, nodeName, condition);
            if (nodeToUpdate != null)
            {
                UpdateXmlNode((XmlElement)nodeToUpdate, xmlNodeInfor, doc);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Merge as above, with the target chosen by several attribute conditions that must all
        /// hold.
        /// </summary>
        public new void UpdateNode(string xmlFilePath, string nodeName, List<KeyValuePair<string, string>> conditions, XmlNodeInfor xmlNodeInfor)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            System.Xml.XmlNode nodeToUpdate = FindXmlNode(doc, nodeName, conditions);
            if (nodeToUpdate != null)
            {
                UpdateXmlNode((XmlElement)nodeToUpdate, xmlNodeInfor, doc);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Sets or overwrites a single attribute on the first element named nodeName.
        /// </summary>
        public new void UpdateNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> attributes)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            System.Xml.XmlNode nodeToUpdate = FindXmlNode(doc, nodeName);
            if (nodeToUpdate != null)
            {
                XmlElement element = (XmlElement)nodeToUpdate;
                element.SetAttribute(attributes.Key, attributes.Value);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Adds each wanted child that has no existing child with the same name and inner text.
        /// Each addition goes through AddNode, which loads and saves the file again, so one call
        /// can write the file several times.
        /// </summary>
        public new void UpdateNode(string xmlFilePath, string nodeName, List<XmlNodeInfor> childNodes)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            System.Xml.XmlNode nodeToUpdate = FindXmlNode(doc, nodeName);
            if (nodeToUpdate == null) return;
            // This list belongs to the document loaded here and is not refreshed after AddNode
            // writes the file, so two equal entries in childNodes are both added.
            System.Xml.XmlNodeList nodes = nodeToUpdate.ChildNodes;
            bool found;
            foreach (XmlNodeInfor p in childNodes)
            {
                found = false;
                foreach (XmlNode xmlNode in nodes)
                {
                    if (xmlNode.Name == p.NodeName && xmlNode.Name != "" && xmlNode.InnerText == p.NodeValue)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    AddNode(xmlFilePath, nodeName, p);
                }
            }

        }

        /// <summary>
        /// Finds the element by one attribute and sets another, e.g. condition (Id, "3") with
        /// update (Enable, "1") sets Enable="1" on the first element with Id="3".
        /// </summary>
        public new void UpdateNode(string xmlFilePath, string nodeName, KeyValuePair<string, string> condition, KeyValuePair<string, string> update)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            System.Xml.XmlNode nodeToUpdate = FindXmlNode(doc, nodeName, condition);
            if (nodeToUpdate != null)
            {
                XmlElement element = (XmlElement)nodeToUpdate;
                element.SetAttribute(update.Key, update.Value);
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Sets the text of every matching element that lies under the first element named
        /// parentName. Matches elsewhere are skipped, yet the file is still saved when any match
        /// exists.
        /// </summary>
        public new void UpdateNodes(string xmlFilePath, string parentName, string nodeName, KeyValuePair<string, string> condition, string nodeValue)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            System.Xml.XmlNode parentNode = FindXmlNode(doc, parentName);
            List<XmlNode> nodeToUpdates = FindXmlNodes(doc, nodeName, condition);
            if (nodeToUpdates != null && nodeToUpdates.Count > 0)
            {
                XmlElement element;
                foreach (XmlNode node in nodeToUpdates)
                {
                    // Walks up the ancestors; reaching null means the node is outside parentNode,
                    // and when parentNode itself is null every node ends that way.
                    XmlNode ancestor = node.ParentNode;
                    while (ancestor != null && ancestor != parentNode)
                        ancestor = ancestor.ParentNode;
                    if (ancestor == null)
                        continue;
                    element = (XmlElement)node;
                    // Setting InnerText replaces all children of the element with one text node.
                    element.InnerText = nodeValue;
                }

                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Replaces all children of the first element named parentName with the given list, then
        /// saves.
        /// </summary>
        public new void UpdateNodes(string xmlFilePath, string parentName, List<XmlNodeInfor> childNodes)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            System.Xml.XmlNode parentNode = FindXmlNode(doc, parentName);
            if (parentNode == null) return;

            if (parentNode.ChildNodes != null)
            {
                // The i--, i++ step leaves i at 0, so each pass removes the current first child
                // until the element has no children left.
                for (int i = 0; i < parentNode.ChildNodes.Count; i--, i++)
                {
                    XmlNode ele = parentNode.ChildNodes[i];
                    parentNode.RemoveChild(ele);
                }
            }
            foreach (XmlNodeInfor childNode in childNodes)
            {
                parentNode.AppendChild(ConvertXmlNode(childNode, doc, true));
            }

            SaveXmlFile(ref doc, xmlFilePath);
        }

        /// <summary>
        /// Converts a DOM node into an XmlNodeInfor: name, full inner text, attributes and, if
        /// asked, child elements converted the same way.
        /// </summary>
        public new XmlNodeInfor ConvertXmlNode(XmlNode xmlNode, bool isContainChildNode)
        {
            System.Xml.XmlAttributeCollection attributes = xmlNode.Attributes;
            // InnerText joins the text of all descendants, so a parent's value also holds its
            // children's text.
            XmlNodeInfor xmlNodeInfor = new XmlNodeInfor(xmlNode.Name, xmlNode.InnerText);
            // Nodes named "data" always get an empty value, whatever text they hold.
            if (xmlNodeInfor.NodeName.Equals("data"))
            {
                xmlNodeInfor.NodeValue = "";
            }
            for (int i = 0; attributes != null && i < attributes.Count; i++)
            {
                xmlNodeInfor.AddProperty(attributes.Item(i).Name, attributes.Item(i).Value);
            }
            if (isContainChildNode)
            {
                XmlNodeInfor childInfor;
                foreach (XmlNode childNode in xmlNode.ChildNodes)
                {
                    // Text and significant-whitespace nodes are left out as children because their
                    // text is already in the parent's value; comments and CDATA nodes are still
                    // converted.
                    if (!childNode.Name.Equals("#text") &&
                        !childNode.Name.Equals("#significant-whitespace"))
                    {
                        childInfor = ConvertXmlNode(childNode, isContainChildNode);
                        xmlNodeInfor.ChildNodes.Add(childInfor);
                    }
                }
            }
            return xmlNodeInfor;
        }

        /// <summary>
        /// RemoveAll strips the children and attributes of the first element named nodeName but
        /// keeps the empty element itself in the document.
        /// </summary>
        public new void DeleteNode(string xmlFilePath, string nodeName)
        {
            XmlDocument doc = LoadXmlFile(xmlFilePath);
            System.Xml.XmlNode nodex = FindXmlNode(doc, nodeName);
            if (nodex != null)
            {
                nodex.RemoveAll();
                SaveXmlFile(ref doc, xmlFilePath);
            }
        }

        /// <summary>
        /// Builds a new element in doc from the infor. Its text is set before the children are
        /// appended, so any text node comes first.
        /// </summary>
        public new XmlElement ConvertXmlNode(XmlNodeInfor xmlNodeInfor, XmlDocument doc, bool isContainChildNode)
        {
            System.Xml.XmlElement element = doc.CreateElement(xmlNodeInfor.NodeName);
            foreach (KeyValuePair<string, string> kvpair in xmlNodeInfor.Properties)
            {
                element.SetAttribute(kvpair.Key, kvpair.Value);
            }
            // Only a non-empty value becomes text, so empty values give elements with no text
            // node.
            if (xmlNodeInfor.NodeValue != string.Empty)
                element.InnerText = xmlNodeInfor.NodeValue;
            if (isContainChildNode)
            {
                foreach (XmlNodeInfor childNode in xmlNodeInfor.ChildNodes)
                {
                    element.AppendChild(ConvertXmlNode(childNode, doc, isContainChildNode));
                }
            }
            return element;
        }

        /// <summary>
        /// First element in document order with the tag, or null. The match is on the qualified
        /// name, and "*" matches any element.
        /// </summary>
        public new XmlNode FindXmlNode(XmlDocument doc, string nodeName)
        {
            XmlNode node = null;
            if (doc.GetElementsByTagName(nodeName).Count == 0) return null;
            System.Xml.XmlElement oldDLListElt =
            (System.Xml.XmlElement)doc.GetElementsByTagName(nodeName)[0];
            return oldDLListElt;
        }

        /// <summary>
        /// GetAttribute returns "" for a missing attribute, so a condition such as (Id, "") also
        /// matches elements that have no Id attribute.
        /// </summary>
        public new XmlNode FindXmlNode(XmlDocument doc, string nodeName, KeyValuePair<string, string> condition)
        {
            XmlNode node = null;
            string key = condition.Key;
            string value = condition.Value;
            if (doc.GetElementsByTagName(nodeName).Count == 0)
            {
                return null;
            }
            else
            {
                XmlElement element;
                for (int i = 0; i < doc.GetElementsByTagName(nodeName).Count; i++)
                {
                    element = (XmlElement)doc.GetElementsByTagName(nodeName)[i];
                    if (element.GetAttribute(key).Equals(value))
                    {
                        node = element;
                        break;
                    }
                }
                return node;
            }
        }

        /// <summary>
        /// The names and values are copied into arrays once so the inner loop does not index the
        /// list again for each element.
        /// </summary>
        public new XmlNode FindXmlNode(XmlDocument doc, string nodeName, List<KeyValuePair<string, string>> conditions)
        {
            XmlNode node = null;
            string[] mName = new string[conditions.Count];
            string[] mValue = new string[conditions.Count];
            for (int i = 0; i < conditions.Count; i++)
            {
                KeyValuePair<string, string> kvp = conditions[i];
                mName[i] = kvp.Key;
                mValue[i] = kvp.Value;
            }
            if (doc.GetElementsByTagName(nodeName).Count == 0)
            {
                return null;
            }
            else
            {
                for (int i = 0; i < doc.GetElementsByTagName(nodeName).Count; i++)
                {
                    XmlElement element = (XmlElement)doc.GetElementsByTagName(nodeName)[i];

                    bool isFind = true;
                    // An empty conditions list never sets isFind to false, so the first element
                    // with the tag is returned.
                    for (int j = 0; j < conditions.Count; j++)
                    {
                        string key = mName[j];
                        string value = mValue[j];

                        if (!element.GetAttribute(key).Equals(value))
                        {
                            isFind = false;
                            break;
                        }
                    }

                    if (isFind)
                    {

                        node = element; break;
                    }
                }
                return node;
            }
        }

        /// <summary>
        /// Matches when each attribute the element has appears in the infor's Properties with the
        /// same value; extra Properties are ignored. With Properties {Id=1, Name=A}, &lt;Cam
        /// Id="1"/&gt; matches, &lt;Cam Id="1" X="2"/&gt; does not, and &lt;Cam/&gt; with no
        /// attributes always matches.
        /// </summary>
        public new XmlNode FindXmlNode(XmlDocument doc, XmlNodeInfor xmlNodeInfor)
        {
            XmlNode node = null;
            if (doc.GetElementsByTagName(xmlNodeInfor.NodeName).Count == 0) return null;
            bool isFind;
            XmlAttributeCollection ats;
            foreach (XmlElement element in doc.GetElementsByTagName(xmlNodeInfor.NodeName))
            {
                isFind = true;
                ats = element.Attributes;
                for (int i = 0; i < ats.Count; i++)
                {
                    if (!xmlNodeInfor.Properties.ContainsKey(ats[i].Name) ||
                        xmlNodeInfor.Properties[ats[i].Name] != ats[i].Value)
                    {
                        isFind = false;
                        break;
                    }
                }
                if (isFind)
                    return element;
            }
            return null;
        }

        /// <summary>
        /// Unlike FindXmlNode this gathers every match, returning null only when no element has the
        /// tag.
        /// </summary>
        public new List<XmlNode> FindXmlNodes(XmlDocument doc, string nodeName, KeyValuePair<string, string> condition)
        {
            List<XmlNode> nodes = new List<XmlNode>();
            if (doc.GetElementsByTagName(nodeName).Count == 0)
            {
                return null;
            }
            else
            {
                for (int i = 0; i < doc.GetElementsByTagName(nodeName).Count; i++)
                {
                    XmlElement element = (XmlElement)doc.GetElementsByTagName(nodeName)[i];
                    if (element.GetAttribute(condition.Key).Equals(condition.Value))
                    {
                        nodes.Add(element);
                    }
                }
                return nodes;
            }
        }

        /// <summary>
        /// Like the single-condition overload, but every condition must hold; an empty list returns
        /// all elements with the tag.
        /// </summary>
        public new List<XmlNode> FindXmlNodes(XmlDocument doc, string nodeName, List<KeyValuePair<string, string>> conditions)
        {
            string[] mName = new string[conditions.Count];
            string[] mValue = new string[conditions.Count];
            for (int i = 0; i < conditions.Count; i++)
            {
                KeyValuePair<string, string> kvp = conditions[i];
                mName[i] = kvp.Key;
                mValue[i] = kvp.Value;
            }
            List<XmlNode> nodes = new List<XmlNode>();
            if (doc.GetElementsByTagName(nodeName).Count == 0)
            {
                return null;
            }
            else
            {
                for (int i = 0; i < doc.GetElementsByTagName(nodeName).Count; i++)
                {
                    XmlElement element = (XmlElement)doc.GetElementsByTagName(nodeName)[i];

                    bool isFind = true;
                    for (int j = 0; j < conditions.Count; j++)
                    {
                        string key = mName[j];
                        string value = mValue[j];

                        if (!element.GetAttribute(key).Equals(value))
                        {
                            isFind = false;
                            break;
                        }
                    }

                    if (isFind)
                    {
                        nodes.Add(element);
                    }
                }
                return nodes;
            }
        }

        /// <summary>
        /// Merges an infor into an existing element: text, then attributes, then children, with
        /// infor child i paired to element child i by position. Attributes missing from the infor
        /// are kept.
        /// </summary>
        public new void UpdateXmlNode(XmlElement xmlEle, XmlNodeInfor xmlNodeInfor, XmlDocument doc)
        {
            // Assigning InnerText drops every existing child, so a value that differs from the
            // joined descendant text also wipes the subtree before the child pass.
            if (xmlEle.InnerText != xmlNodeInfor.NodeValue)
                xmlEle.InnerText = xmlNodeInfor.NodeValue;
            KeyValuePair<string, string> item;
            foreach (KeyValuePair<string, string> kvpair in xmlNodeInfor.Properties)
            {
                item = kvpair;
                if (!xmlEle.GetAttribute(item.Key).Equals(item.Value))
                    xmlEle.SetAttribute(item.Key, item.Value);
            }
            for (int i = 0; i < xmlNodeInfor.ChildNodes.Count; i++)
            {
                XmlNodeInfor childnodeInfor = xmlNodeInfor.ChildNodes[i];
                // A child marked Delete removes the first element child with the same name whose
                // attributes match all its Properties. The entry is also removed from the caller's
                // infor, and i-- revisits the index now holding the next entry.
                if (childnodeInfor.Delete)
                {
                    for (int j = 0; j < xmlEle.ChildNodes.Count; j++)
                    {
                        // The cast assumes each child node is an element; a text or comment child
                        // at this position would fail the cast.
                        XmlElement childnode = (XmlElement)xmlEle.ChildNodes[j];
                        if (childnode.Name == childnodeInfor.NodeName)
                        {
                            bool find = true;
                            foreach (KeyValuePair<string, string> kvpair in childnodeInfor.Properties)
                            {
                                item = kvpair;
                                if (!childnode.GetAttribute(item.Key).Equals(item.Value))
                                {
                                    find = false;
                                    break;
                                }
                            }
                            if (find)
                            {
                                xmlEle.RemoveChild(xmlEle.ChildNodes[j]);
                                xmlNodeInfor.ChildNodes.RemoveAt(i);
                                i--;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // With no element child at position i, a new one is appended at the end, which
                    // is position i when the element has exactly i children. The recursive call
                    // then merges into it.
                    if (xmlEle.ChildNodes[i] == null)
                    {

                        System.Xml.XmlElement element =
                          doc.CreateElement(childnodeInfor.NodeName);
                        if (!string.IsNullOrEmpty(childnodeInfor.NodeValue))
                            element.InnerText = childnodeInfor.NodeValue;
                        foreach (KeyValuePair<string, string> kvpair in childnodeInfor.Properties)
                        {
                            item = kvpair;
                            element.SetAttribute(item.Key, item.Value);

                        }
                        xmlEle.AppendChild(element);
                    }
                    UpdateXmlNode((XmlElement)xmlEle.ChildNodes[i], childnodeInfor, doc);
                }
            }
        }

        /// <summary>
        /// Clears all attributes and children with RemoveAll and rebuilds the element entirely from
        /// the infor, so nothing from the old content survives.
        /// </summary>
        public new void ReplaceXmlNode(XmlDocument doc, XmlElement xmlEl, XmlNodeInfor xmlNodeInfor)
        {
            xmlEl.RemoveAll();
            // After RemoveAll the inner text is "", so an empty NodeValue adds no text node.
            if (xmlEl.InnerText != xmlNodeInfor.NodeValue)
                xmlEl.InnerText = xmlNodeInfor.NodeValue;


            foreach (KeyValuePair<string, string> kvpair in xmlNodeInfor.Properties)
            {
                xmlEl.SetAttribute(kvpair.Key, kvpair.Value);
            }


            foreach (XmlNodeInfor childInfor in xmlNodeInfor.ChildNodes)
            {
                xmlEl.AppendChild(ConvertXmlNode(childInfor, doc, true));
            }
        }

        /// <summary>
        /// Restores a file from the product's source Config folder, found with the same
        /// parent-of-AppPath rule as in SaveXmlFile, and seeds ConfigBake with the same copy.
        /// Returns false when the folder or the file is missing.
        /// </summary>
        private bool copySouceFileToConfigPath(string fileName, string xmlFilePath)
        {
            string location = Environments.AppPath;
            if (!location.EndsWith("\\")) location += "\\";
            string sourceLocation = location;
            sourceLocation = sourceLocation.Substring(0, sourceLocation.LastIndexOfAny(new[] { '\\', '/' }));
            sourceLocation = sourceLocation.Substring(0, sourceLocation.LastIndexOfAny(new[] { '\\', '/' }));
            string soureceConfigDir = string.Format("{0}\\Config\\{1} Client\\Config\\", sourceLocation, Environments.ProductModle);
            Outputer.WriteLog("[Sam.Lee@XmlObjectEx]",
               "Source Confir Directory {0}", soureceConfigDir);
            if (Directory.Exists(soureceConfigDir))
            {
                string sourceFile = soureceConfigDir + fileName;
                if (File.Exists(sourceFile))
                {
                    Outputer.WriteLog("[Sam.Lee@XmlObjectEx]",
                                 "Restore From {0}", sourceFile);
                    File.Copy(sourceFile,
                    xmlFilePath, true);
                    if (!Directory.Exists(Environments.ConfigPath + "ConfigBake\\"))
                    {
                        Directory.CreateDirectory(Environments.ConfigPath + "ConfigBake\\");
                    }
                    File.Copy(sourceFile, Environments.ConfigPath + "ConfigBake\\" + fileName, true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes a default document for lastPath.xml or Layout.xml (case-sensitive suffix match)
        /// and returns true; any other name returns false. Exceptions are logged and also give
        /// false.
        /// </summary>
        private bool ReBuildXmlFile(string path)
        {
            try
            {
                if (path.EndsWith("lastPath.xml"))
                {
                    if (File.Exists(path))
                    {
                        // The damaged file is deleted before the default is written.
                        File.Delete(path);
                    }
                    XmlDocument doc = new XmlDocument();
                    XmlNode nodeDeclaration;
                    // Empty version and encoding arguments give a plain declaration with the
                    // default version 1.0.
                    nodeDeclaration = doc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    doc.AppendChild(nodeDeclaration);
                    XmlElement node = doc.CreateElement("", "Path", "");
                    doc.AppendChild(node);
                    XmlElement subNode = doc.CreateElement("", "jpg", "");
                    // Index 1 is the Path element, since the declaration occupies index 0.
                    doc.ChildNodes.Item(1).AppendChild(subNode);
                    // This class's SaveXmlFile also copies the rebuilt file into ConfigBake,
                    // replacing the backup that could not be used.
                    SaveXmlFile(ref doc, path);
                    return true;
                }

                else if (path.EndsWith("Layout.xml"))
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    XmlDocument doc = new XmlDocument();
                    XmlNode nodeDeclaration;
                    nodeDeclaration = doc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    doc.AppendChild(nodeDeclaration);
                    // Default layout: root holds Main and Playback. Playback holds TimerSearch,
                    // which contains ViewList with View0 to View3, followed by VISearch and
                    // EventSearch.
                    XmlElement node = doc.CreateElement("root");
                    doc.AppendChild(node);
                    XmlElement CurrentPage = doc.CreateElement("Main");
                    node.AppendChild(CurrentPage);
                    CurrentPage.SetAttribute("PageIndex", "0");
                    XmlElement LiveSearchRoot = doc.CreateElement("Playback");
                    node.AppendChild(LiveSearchRoot);
                    LiveSearchRoot.SetAttribute("PageIndex", "0");
                    XmlElement LiveSearchTime = doc.CreateElement("TimerSearch");
                    LiveSearchTime.SetAttribute("TimeModel", "" + 1);
                    LiveSearchTime.SetAttribute("RecentTime", "" + 10);
                    LiveSearchTime.SetAttribute("SpecityTime", "");
                    LiveSearchTime.SetAttribute("Sync", "" + "False");
                    LiveSearchTime.SetAttribute("ActiveIndex", "-1");
                    LiveSearchRoot.AppendChild(LiveSearchTime);
                    XmlElement ViewListRoot = doc.CreateElement("ViewList");
                    LiveSearchTime.AppendChild(ViewListRoot);
                    // Four view slots, each with the same attributes left empty.
                    for (int i = 0; i < 4; i++)
                    {
                        XmlElement subNode = doc.CreateElement(String.Format("View{0}", i));
                        subNode.SetAttribute("ViewIndex", "");
                        subNode.SetAttribute("CameraId", "");
                        subNode.SetAttribute("ServerId", "");
                        subNode.SetAttribute("ServerIp", "");
                        subNode.SetAttribute("ServerName", "");
                        subNode.SetAttribute("StreamPort", "");
                        subNode.SetAttribute("CameraName", "");
                        subNode.SetAttribute("UsedInfors", "");
                        subNode.SetAttribute("LastTime", "");
                        ViewListRoot.AppendChild(subNode);
                    }
                    XmlElement VISearchTime = doc.CreateElement("VISearch");
                    VISearchTime.SetAttribute("TimeModel", "" + 1);
                    VISearchTime.SetAttribute("RecentTime", "" + 10);
                    VISearchTime.SetAttribute("SpecityTime", "");
                    LiveSearchRoot.AppendChild(VISearchTime);
                    XmlElement EventSearchTime = doc.CreateElement("EventSearch");
                    EventSearchTime.SetAttribute("RecentTime", "" + 10);
                    EventSearchTime.SetAttribute("SpecityTime", "");
                    LiveSearchRoot.AppendChild(EventSearchTime);

                    SaveXmlFile(ref doc, path);
                    return true;
                }
            }
            catch (Exception e)
            {
                // Failures are only logged; the caller sees false and LoadXmlFile stops retrying.
                Outputer.WriteLog("[Sam.Lee]@XmlObjectEx", e);
            }
            return false;
        }
       #endregion
    }
}
