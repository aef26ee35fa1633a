/*
 * Works out one interface font for the current language and pushes it onto forms and their
 * controls. The static constructor runs once, before InitFont is first used. If no per-user
 * Font.xml exists, it writes one with an entry per culture listed in Language.xml. It then loads
 * the entry whose Language matches Adapter.Language into the three shared fields. InitFont later
 * builds a Font from those fields for each form it is given.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.Common.Biz;
using System.Xml;
using Veltario.NVR.I18N;
namespace Veltario.NVR.Common.Utility
{
    public static class FontUtil
    {
        private static string _familyName;
        private static float _size;
        private static FontStyle _style;
        /// <summary>
        /// The defaults are set before the try, so a missing or unreadable config still leaves
        /// Arial, 9, Regular. A failure partway through the matching entry can leave a mix; for
        /// example, the family is already read while the size is still 9. The defaults are never
        /// passed through CalcDPIFont.
        /// </summary>
        static FontUtil()
        {
            _familyName = "Arial";
            _size = 9;
            _style =FontStyle.Regular;
            try
            {

                string configFile = FileManager.GetUserConfigFileName("Font.xml");
                // The file is only generated when it is absent. An existing Font.xml is never
                // rewritten, so cultures added to Language.xml later get no entry of their own.
                if (!File.Exists(configFile))
                {
                    XmlDocument doc = new XmlDocument();
                    XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                    doc.AppendChild(dec);
                    XmlElement element = doc.CreateElement("root");
                    doc.AppendChild(element);
                    

                    // Each child of the Cultures node becomes one Language element, and each child
                    // must have a "name" property.
                    List<XmlNodeInfor> list = XmlUtil.GetNode(FileManager.GetUserConfigFileName("Language.xml"),"Cultures").ChildNodes;
                    for (int i = 0; i < list.Count; i++)
                    {
                        XmlNodeInfor node = list[i];
                        string language=node.Properties["name"];
                        XmlElement langElement = doc.CreateElement("Language");
                        langElement.SetAttribute("Language", language);
                        
                        string familyName = "Arial";
                        string style = FontStyle.Regular.ToString();
                        float size = 9;


                        // Every culture is written with size 9 and Regular style. Only the family
                        // varies: zh-CN gets SimSun, for example, while a culture not listed here,
                        // such as en-US, keeps Arial.
                        if (language == "zh-CN")
                        {
                            familyName = "SimSun";
                        }
                        if (language == "ja-JP")
                        {
                            familyName = "MS Gothic";
                        }
                        if (language == "zh-TW")
                        {
                            familyName = "PMingLiU";
                        }
                        if (language == "ko-KR")
                        {
                            familyName = "Arial Unicode MS";
                        }
                        
                        langElement.SetAttribute("FamilyName", familyName);
                        langElement.SetAttribute("Size", size.ToString());
                        langElement.SetAttribute("Style", style);
                        element.AppendChild(langElement);

                    }


                    XmlUtil.SaveXmlFile(ref doc, configFile);
                }

                List<XmlNodeInfor> rootNodes = XmlUtil.GetRootNodes(configFile);
                // The loop does not stop at a match, so if several entries share a language the
                // last one wins. If none match, the defaults stay.
                foreach (XmlNodeInfor node in rootNodes)
                {
                    string language = node.Properties["Language"];
                    if ( language == Adapter.Language)
                    {
                        _familyName= node.Properties["FamilyName"];
                        _size = Convert.ToSingle(node.Properties["Size"]);
                        _style = (FontStyle)Enum.Parse(typeof(FontStyle), node.Properties["Style"]);
                        // The stored Size is the value from the file. It is adjusted by
                        // ScreenUtil.CalcDPIFont only after it has been read.
                        _size = ScreenUtil.CalcDPIFont(_size);
                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Brilerel.Garvirel@FontUtil]", ex);
            }
        }

        /// <summary>
        /// Borders are changed only on forms that have a border and whose type name does not
        /// contain HollowWindow. Such forms become FixedDialog, and borderless forms keep None.
        /// </summary>
        public static void InitFont(ContainerControl form)
        {
            try
            {
                if (!form.GetType().Name.Contains("HollowWindow"))
                {
                    if (form is Form)
                    {
                        Form tmp = form as Form;
                        if (tmp.FormBorderStyle != FormBorderStyle.None)
                        {
                            tmp.FormBorderStyle = FormBorderStyle.FixedDialog;
                        }
                    }
                }

                // AutoScaleMode is turned off first so that assigning a new Font does not make the
                // form rescale its own layout.
                form.AutoScaleMode = AutoScaleMode.None;
                // One Font instance is shared by the form and by every field it reaches below.
                Font font = new Font(_familyName,_size  , _style, GraphicsUnit.Point, (byte)0);
                form.Font = font;

                Type type = form.GetType();
                // Reflection picks up the non-public instance fields of the form's type, which is
                // where the designer keeps its controls. Any such field whose value has a Font
                // property gets the font, even if it is not a control.
                FieldInfo[] list = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (FieldInfo info in list)
                {
                    object value = info.GetValue(form);
                    if (value != null)
                    {
                        Type vtype = value.GetType();

                        // The inner try lets one failing setter be logged without stopping the
                        // rest of the fields.
                        try
                        {
                            PropertyInfo finfo = vtype.GetProperty("Font");
                            if (finfo != null)
                            {
                                finfo.SetValue(value, font, null);
                            }
                        }
                        catch (Exception ex)
                        {
                            Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLog("[Brilerel.Garvirel@FontUtil]", ex);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLog("[Brilerel.Garvirel@FontUtil]", ex);
            }
        }
    }
}
