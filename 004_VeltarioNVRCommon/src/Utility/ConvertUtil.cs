/*
 * Converts in both directions between the application's entity classes and fixed-layout unsafe
 * structs that hold text in fixed byte buffers. Going from entity to struct, each string is turned
 * into bytes with ConvertDataTypeUtil.StringToBytes and copied into its buffer up to a per-field
 * limit, and the rest of the buffer stays zero from the struct's default initialization. Booleans
 * become 0/1 numbers, and address strings become packed integers through ConvertDataTypeUtil.
 * Going from struct to entity, ConvertDataTypeUtil.PointToString reads the same buffers back, and
 * booleans, dates and lists are rebuilt. The class keeps no state of its own, so calls need no
 * order; a few methods read static Environments values that the struct does not carry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Structs;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.Structs;
namespace Veltario.NVR.Common.Utility
{
    public static partial class ConvertUtil
    {
        /// <summary>
        ///     克隆对象的所有属性
        /// </summary>
        /// <param name="obj">源对象</param>
        /// <returns>克隆后的新对象</returns>
        public static object Clone(object obj)
        {
            // Builds a shallow copy by reflection. The runtime type needs a public parameterless
            // constructor, or Activator.CreateInstance throws. Each public property value read
            // from the source is assigned to the same-named property of the new object, so
            // reference-typed values end up shared by both objects rather than duplicated.
            Type objType = obj.GetType();
            object newobj = Activator.CreateInstance(objType);
            foreach (PropertyInfo pi in objType.GetProperties())
            {
                // The property is looked up by name on the new object's type, which is objType
                // itself. A public property without a setter makes SetValue throw, so the cloned
                // type's public properties all have to be writable.
                Type t = newobj.GetType();
                PropertyInfo realpi = t.GetProperty(pi.Name);
                realpi.SetValue(newobj, pi.GetValue(obj, null), null);
            }
            return newobj;
        }

        /// <summary>
        ///     List转换为BindingList
        /// </summary>
        /// <param name="source">源</param>
        /// <param name="target">目标</param>
        public static void ListToBindingList(List<XmlNodeInfor> source, ref BindingList<XmlNodeInfor> target)
        {
            // Appends each element of source to target in order, without clearing target first.
            // Calling it twice therefore doubles the entries, and the same instances sit in both
            // lists. A null source or target throws on enumeration or on Add.
            foreach (XmlNodeInfor infor in source)
            {
                target.Add(infor);
            }
        }

        #region 实体->结构体

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="ddns">实体</param>
        /// <returns>结构体</returns>
        public static unsafe DDNS_CFG EntityToStruct(DDNSInfor ddns)
        {
            // All four strings share one loop over the first 64 bytes, with a separate length
            // check per field. A string longer than 64 bytes is cut at 64, and a shorter one
            // leaves the rest of its buffer zero. StructToEntity(DDNS_CFG) reads the same four
            // buffers back with length 64.
            var ddnsStruct = new DDNS_CFG();

            byte[] vendorBytes = ConvertDataTypeUtil.StringToBytes(ddns.Vendor);
            byte[] usernameBytes = ConvertDataTypeUtil.StringToBytes(ddns.UserName);
            byte[] passwordBytes = ConvertDataTypeUtil.StringToBytes(ddns.Password);
            byte[] hostnameBytes = ConvertDataTypeUtil.StringToBytes(ddns.HostName);

            for (int i = 0; i < 64; i++)
            {
                if (i < vendorBytes.Length)
                {
                    ddnsStruct.vendor[i] = vendorBytes[i];
                }
                if (i < usernameBytes.Length)
                {
                    ddnsStruct.username[i] = usernameBytes[i];
                }
                if (i < passwordBytes.Length)
                {
                    ddnsStruct.password[i] = passwordBytes[i];
                }
                if (i < hostnameBytes.Length)
                {
                    ddnsStruct.hostname[i] = hostnameBytes[i];
                }
            }
            return ddnsStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="list">实体</param>
        /// <returns>结构体</returns>
        public static IPLIST EntityToStruct(IPListInfor list)
        {
            // ListType is narrowed to a byte, so only its low 8 bits are kept: 256 is stored as 0.
            // Both range ends go through StringToIP, and StructToEntity(IPLIST) turns them back
            // with IPToString.
            return new IPLIST
            {
                type = (byte) list.ListType,
                begin = ConvertDataTypeUtil.StringToIP(list.RangeBegin),
                end = ConvertDataTypeUtil.StringToIP(list.RangeEnd)
            };
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="account">实体</param>
        /// <returns>结构体</returns>
        public static unsafe DOMAIN_ACCOUNT EntityToStruct(AccountInfor account)
        {
            // User name, password and group share one loop that copies at most 40 bytes each. The
            // description has its own 800-byte loop, and longer text is cut. The reverse method
            // reads user name and password with PointToStringNotTrim, and group and description
            // with PointToString, using the same 40 and 800 lengths.
            var accountStruct = new DOMAIN_ACCOUNT();


            byte[] usernameBytes = ConvertDataTypeUtil.StringToBytes(account.UserName);
            byte[] passwordBytes = ConvertDataTypeUtil.StringToBytes(account.Password);
            byte[] groupBytes = ConvertDataTypeUtil.StringToBytes(account.Group);

            byte[] descriptionBytes = ConvertDataTypeUtil.StringToBytes(account.Description);

            for (int i = 0; i < 40; i++)
            {
                if (i < usernameBytes.Length)
                {
                    accountStruct.userName[i] = usernameBytes[i];
                }
                if (i < passwordBytes.Length)
                {
                    accountStruct.password[i] = passwordBytes[i];
                }
                if (i < groupBytes.Length)
                {
                    accountStruct.group[i] = groupBytes[i];
                }
            }
            for (int i = 0; i < 800; i++)
            {
                if (i < descriptionBytes.Length)
                {
                    accountStruct.description[i] = descriptionBytes[i];
                }
            }
            accountStruct.permissions = account.Permissions;
            accountStruct.createTime = account.CreateTime;
            // Status is compared case-sensitively with the exact text "Enable". Only that string
            // gives 1; any other value, including "enable" or null, gives 0.
            // StructToEntity(DOMAIN_ACCOUNT) turns 1 back into "Enable" and every other value into
            // "Disable".
            accountStruct.isEnable = (short) (account.Status == "Enable" ? 1 : 0);

            return accountStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="note">实体</param>
        /// <returns>结构体</returns>
        public static unsafe NOTE EntityToStruct(NoteInfor note)
        {
            // Each buffer gets its own Math.Min bound: 32 bytes for the camera name and 256 for
            // the content. note.CameraInfor must not be null, because both its name and its id are
            // read.
            var noteStruct = new NOTE();

            byte[] cameraNameBytes = ConvertDataTypeUtil.StringToBytes(note.CameraInfor.CameraName);
            byte[] noteContentBytes = ConvertDataTypeUtil.StringToBytes(note.NoteContent);

            for (int i = 0; i < Math.Min(cameraNameBytes.Length, 32); i++)
            {
                noteStruct.cameraName[i] = cameraNameBytes[i];
            }
            for (int i = 0; i < Math.Min(noteContentBytes.Length, 256); i++)
            {
                noteStruct.noteContent[i] = noteContentBytes[i];
            }

            noteStruct.cameraId = note.CameraInfor.CameraId;
            // Both timestamps become Unix seconds through DateTimeUtil.ToUnixSeconds, and
            // StructToEntity(NOTE) converts them back with DateTimeUtil.ToUnixDateTime. SearchType
            // is stored as its integer enum value in eventType.
            noteStruct.eventTime = DateTimeUtil.ToUnixSeconds(note.EventTime);
            noteStruct.eventType = (int) note.SearchType;
            noteStruct.labelId = note.LabelId;
            noteStruct.noteId = note.NoteId;
            noteStruct.noteTime = DateTimeUtil.ToUnixSeconds(note.NoteTime);
            noteStruct.type = note.NoteType;

            return noteStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="label">实体</param>
        /// <returns>结构体</returns>
        public static unsafe NOTE_LABEL_SB EntityToStruct(NoteLabelInfor label)
        {
            // The label name is cut at 128 bytes. ReadOnly is stored as a short 1 or 0, and the
            // reverse method treats any non-zero flag as read-only.
            var labelStruct = new NOTE_LABEL_SB();

            byte[] labelNameBytes = ConvertDataTypeUtil.StringToBytes(label.LabelName);

            for (int i = 0; i < Math.Min(labelNameBytes.Length, 128); i++)
            {
                labelStruct.labelName[i] = labelNameBytes[i];
            }

            labelStruct.labelId = label.LabelId;
            labelStruct.flag = (short) (label.ReadOnly ? 1 : 0);

            return labelStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="viCondition">实体</param>
        /// <returns>结构体</returns>
        public static unsafe VI_CONDITION EntityToStruct(VIConditionInfor viCondition)
        {
            #region For Config

            // IPAddress.Parse throws FormatException on text that is not an address.
            // GetAddressBytes yields the bytes in network order, and BitConverter.ToUInt32 reads
            // them in machine order. On a little-endian machine, octets a.b.c.d are stored as
            // d*2^24 + c*2^16 + b*2^8 + a, with the first octet in the lowest byte.
            VI_NET_CONFIG netConfig = new VI_NET_CONFIG() { serverIp = BitConverter.ToUInt32(IPAddress.Parse(viCondition.ServerIp).GetAddressBytes(), 0)
                                                            , tcpPort = viCondition.TcpPort
                                                            , udpPort = viCondition.UdpPort };

            // The stream part nests the network settings into a device, and the device into a
            // stream along with the camera id. It is built the same way whether or not Init is
            // set.
            VI_DEVICE viDevice = new VI_DEVICE() { netConfig = netConfig };

            VI_STREAM viStream = new VI_STREAM() { viDevice = viDevice
                                                 , cameraId = viCondition.CameraId };

            #endregion

            #region For CMD

            // When Init is true, the command carries only the event type, and every other
            // VI_CONFIG field keeps its zero default. Times, regions and thresholds are filled
            // only when Init is false.
            VI_CONFIG viConfig = new VI_CONFIG() { eventType = viCondition.VISearchType };

            if (!viCondition.Init)
            {
                // Start and stop times are converted by ConvertDataTypeUtil.EntityToStruct.
                // regionCount is the number of regions actually laid out by the loop below.
                viConfig.startTime = ConvertDataTypeUtil.EntityToStruct(viCondition.StartTime);
                viConfig.stopTime = ConvertDataTypeUtil.EntityToStruct(viCondition.StopTime);
                viConfig.regionCount = viCondition.RegionList.Count;

                viConfig.interval = viCondition.Interval;
                viConfig.eventEnable = viCondition.Enabled ? 1 : 0;

                // Each region occupies 17 consecutive ints in viConfig.region, starting at i * 17.
                // Slot 0 holds the point count, slots 1 onward hold X values, slots 9 onward hold
                // Y values, and then come the line-index count and the indexes. For region 1 with
                // three points: region[17] = 3, X goes to 18, 19 and 20, Y to 26, 27 and 28, the
                // line count to 29, and the first line index to 30.
                for (int i = 0; i < viCondition.RegionList.Count; i++)
                {
                    var theRegionInfor = viCondition.RegionList[i];

                    // enabled is a per-region flag array indexed by region number, holding 1 or 0.
                    viConfig.enabled[i] = theRegionInfor.Enabled ? 1 : 0;

                    viConfig.region[i * 17] = theRegionInfor.Points.Count;

                    int j = 0;
                    foreach (var point in theRegionInfor.Points)
                    {
                        viConfig.region[i * 17 + 1 + j] = point.X;
                        // A Y coordinate of 0 is written as 1, so no stored Y is 0. X values are
                        // written unchanged.
                        viConfig.region[i * 17 + 1 + 8 + j] = (point.Y == 0 ? 1 : point.Y);
                        j++;
                    }

                    var lineIndexList = theRegionInfor.LineIndexs;
                    int lineIndexCount = lineIndexList.Count;

                    // The line count is placed right after the last Y value, at offset 9 + point
                    // count within the region's block. Its position therefore moves with the
                    // number of points; with two points it sits at offset 11, and the indexes
                    // start at 12.
                    viConfig.region[i * 17 + 1 + 8 + j] = lineIndexCount;
                    if (lineIndexList.Count > 0)
                    {
                        for (int k = 0; k < lineIndexCount; k++)
                            viConfig.region[i * 17 + 1 + 8 + j + k + 1] = lineIndexList[k];
                    }

                    // For Motion, the pixel and space thresholds are per region and come from
                    // SenstivityList[i] and TrigerThrdList[i]. Both lists need at least as many
                    // entries as RegionList. The time threshold and object position use slot 0
                    // only.
                    if (viCondition.VISearchType == VISearchType.Motion)
                    {
                        viConfig.pixelThrd[i] = viCondition.SenstivityList[i];
                        viConfig.timeThrd[0] = viCondition.TimeThrd;
                        viConfig.spaceThrd[i] = viCondition.TrigerThrdList[i];

                        viConfig.objPos[0] = viCondition.ObjPosition;
                    }
                    else
                    {
                        // For every other event type, the pixel threshold is a single value in
                        // slot 0. DirectionDetect uses timeThrd as a per-region array filled from
                        // InOutWayList[i], so that list must be at least as long as RegionList.
                        // The other types put TimeThrd in slot 0.
                        viConfig.pixelThrd[0] = viCondition.PixelThrd;
                        if (viCondition.VISearchType == VISearchType.DirectionDetect)
                        {
                            viConfig.timeThrd[i] = viCondition.InOutWayList[i];
                        }
                        else
                        {
                            viConfig.timeThrd[0] = viCondition.TimeThrd;
                        }

                        // For these five types, object sizes and positions are per-object lists
                        // copied slot by slot, so ObjPositionList must be at least as long as
                        // ObjSizeList. The copy does not depend on i, so every region pass writes
                        // the same values. All other types store the scalar SpaceThrd and
                        // ObjPosition in slot 0.
                        if (viCondition.VISearchType == VISearchType.ObjRemoved || viCondition.VISearchType == VISearchType.DirectionDetect
                            || viCondition.VISearchType == VISearchType.Congregation || viCondition.VISearchType == VISearchType.Dispersion
                            || viCondition.VISearchType == VISearchType.ArbitraryDispersion)
                        {
                            for (int z = 0; z < viCondition.ObjSizeList.Count; z++)
                            {
                                viConfig.spaceThrd[z] = viCondition.ObjSizeList[z];
                                viConfig.objPos[z] = viCondition.ObjPositionList[z];
                            }
                        }
                        else
                        {
                            viConfig.spaceThrd[0] = viCondition.SpaceThrd;
                            viConfig.objPos[0] = viCondition.ObjPosition;
                        }


                    }


                }
                // With no regions the loop above writes no thresholds, so the defaults are written
                // here. DirectionDetect takes DefaultInOutWay in timeThrd slot 0 instead of a
                // per-region value. Motion, which has no per-region lists to draw from, puts
                // Interval into spaceThrd[0] instead of SpaceThrd.
                if (viCondition.RegionList.Count == 0)
                {
                    viConfig.pixelThrd[0] = viCondition.PixelThrd;
                    if (viCondition.VISearchType == VISearchType.DirectionDetect)
                    {
                        viConfig.timeThrd[0] = viCondition.DefaultInOutWay;
                    }
                    else
                    {
                        viConfig.timeThrd[0] = viCondition.TimeThrd;
                    }
                    if (viCondition.VISearchType == VISearchType.ObjRemoved || viCondition.VISearchType == VISearchType.DirectionDetect
                        || viCondition.VISearchType == VISearchType.Congregation || viCondition.VISearchType == VISearchType.Dispersion
                        || viCondition.VISearchType == VISearchType.ArbitraryDispersion)
                    {
                        for (int z = 0; z < viCondition.ObjSizeList.Count; z++)
                        {
                            viConfig.spaceThrd[z] = viCondition.ObjSizeList[z];
                            viConfig.objPos[z] = viCondition.ObjPositionList[z];
                        }
                    }
                    else
                    {
                        viConfig.spaceThrd[0] = viCondition.VISearchType == VISearchType.Motion ? viCondition.Interval : viCondition.SpaceThrd;
                        viConfig.objPos[0] = viCondition.ObjPosition;
                    }
                }



            }
            #endregion

            // The result pairs the stream description with the command config. When Init is true,
            // everything in the config except eventType is zero.
            VI_CONDITION viCondtion = new VI_CONDITION() { VIStream = viStream
                                                         , VIConfig = viConfig };

            return viCondtion;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="online">实体</param>
        /// <returns>结构体</returns>
        public static unsafe ONLINE_SB EntityToStruct(OnlineAccountInfor online)
        {
            // All four strings share one loop over the first 64 bytes, each cut separately. The
            // login time is stored as text, not as a number. The port is copied as is.
            var onlineStruct = new ONLINE_SB();


            byte[] nameBytes = ConvertDataTypeUtil.StringToBytes(online.UserName);
            byte[] groupBytes = ConvertDataTypeUtil.StringToBytes(online.Group);
            byte[] loginTimeBytes = ConvertDataTypeUtil.StringToBytes(online.LoginTime);
            byte[] ipBytes = ConvertDataTypeUtil.StringToBytes(online.Ip);

            for (int i = 0; i < 64; i++)
            {
                if (i < nameBytes.Length)
                {
                    onlineStruct.name[i] = nameBytes[i];
                }
                if (i < groupBytes.Length)
                {
                    onlineStruct.group[i] = groupBytes[i];
                }
                if (i < loginTimeBytes.Length)
                {
                    onlineStruct.loginTime[i] = loginTimeBytes[i];
                }
                if (i < ipBytes.Length)
                {
                    onlineStruct.ip[i] = ipBytes[i];
                }
            }

            onlineStruct.port = online.Port;

            return onlineStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="network">实体</param>
        /// <returns>结构体</returns>
        public static unsafe NVR_NETWORK EntityToStruct(NetworkInfor network)
        {
            // ip, mask and gate are packed from the entity's byte arrays with BytesToInt, and
            // StructToEntity(NVR_NETWORK) unpacks them with IntToBytes. DNS takes a different
            // route: its bytes are first turned into address text by BytesToIp, and that text is
            // stored as bytes in the dns buffer.
            var networkStruct = new NVR_NETWORK();
            networkStruct.dhcp = network.DHCP;
            networkStruct.type = network.Type;
            networkStruct.ip = ConvertDataTypeUtil.BytesToInt(network.IP);
            networkStruct.mask = ConvertDataTypeUtil.BytesToInt(network.Mask);
            networkStruct.gate = ConvertDataTypeUtil.BytesToInt(network.Gate);
            string dns = ConvertDataTypeUtil.BytesToIp(network.DNS);
            byte[] dnsBytes = ConvertDataTypeUtil.StringToBytes(dns);
            for (int i = 0; i < dnsBytes.Length; i++)
            {
                networkStruct.dns[i] = dnsBytes[i];
            }

            return networkStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="reboot">实体</param>
        /// <returns>结构体</returns>
        public static REBOOT_NVR EntityToStruct(RebootInfor reboot)
        {
            // dayType holds the integer value of the WeeklyType enum. The reverse method casts it
            // straight back, so any integer round-trips, even one that names no enum member.
            var rebootStruct = new REBOOT_NVR();
            rebootStruct.isEnable = reboot.Enabled ? 1 : 0;
            rebootStruct.dayType = (int) reboot.DayType;
            rebootStruct.hour = reboot.Hour;

            return rebootStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="image">实体</param>
        /// <returns>结构体</returns>
        public static CAMERA_IMAGE EntityToStruct(ImageInfor image)
        {
            // Only the five current values are written. The option-list buffers that
            // StructToEntity(CAMERA_IMAGE) reads from this struct type stay zero here.
            var imageStruct = new CAMERA_IMAGE();
            imageStruct.Brightness = image.Brightness;
            imageStruct.Contrast = image.Contrast;
            imageStruct.Hue = image.Hue;
            imageStruct.Saturation = image.Saturation;
            imageStruct.Sharpness = image.Sharpness;
            return imageStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="video">实体</param>
        /// <returns>结构体</returns>
        public static unsafe CAMERA_VIDEO EntityToStruct(VideoInfor video)
        {
            // Bitrate, fps, quality and resolution travel as text, each cut at 32 bytes in one
            // shared loop. DecodeType and QualityFlag are copied as numbers.
            var videoStruct = new CAMERA_VIDEO();
            videoStruct.DecodeType = video.DecodeType;

            videoStruct.QualityFlag = video.QualityFlag;

            byte[] bitrateBytes = ConvertDataTypeUtil.StringToBytes(video.Bitrate);
            byte[] fpsBytes = ConvertDataTypeUtil.StringToBytes(video.Fps);
            byte[] qualityBytes = ConvertDataTypeUtil.StringToBytes(video.Quality);
            byte[] resolutionBytes = ConvertDataTypeUtil.StringToBytes(video.Resolution);

            for (int i = 0; i < 32; i++)
            {
                if (i < bitrateBytes.Length)
                {
                    videoStruct.Bitrate[i] = bitrateBytes[i];
                }
                if (i < fpsBytes.Length)
                {
                    videoStruct.Fps[i] = fpsBytes[i];
                }
                if (i < qualityBytes.Length)
                {
                    videoStruct.Quality[i] = qualityBytes[i];
                }
                if (i < resolutionBytes.Length)
                {
                    videoStruct.Resolution[i] = resolutionBytes[i];
                }
            }
            return videoStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="video">实体</param>
        /// <returns>结构体</returns>
        public static unsafe CAMERA_VIDEO_ForSanXing EntityToStructForSanXing(VideoInfor video)
        {
            // Fills the variant video struct the same way EntityToStruct(VideoInfor) fills
            // CAMERA_VIDEO, and also copies BoolManualBitrate. The codec sub-structs that the
            // matching reverse method reads are not written and stay zero.
            var videoStruct = new CAMERA_VIDEO_ForSanXing();
            videoStruct.DecodeType = video.DecodeType;
            videoStruct.QualityFlag = video.QualityFlag;
            videoStruct.BoolManualBitrate = video.BoolManualBitrate;
            byte[] bitrateBytes = ConvertDataTypeUtil.StringToBytes(video.Bitrate);
            byte[] fpsBytes = ConvertDataTypeUtil.StringToBytes(video.Fps);
            byte[] qualityBytes = ConvertDataTypeUtil.StringToBytes(video.Quality);
            byte[] resolutionBytes = ConvertDataTypeUtil.StringToBytes(video.Resolution);

            for (int i = 0; i < 32; i++)
            {
                if (i < bitrateBytes.Length)
                {
                    videoStruct.Bitrate[i] = bitrateBytes[i];
                }
                if (i < fpsBytes.Length)
                {
                    videoStruct.Fps[i] = fpsBytes[i];
                }
                if (i < qualityBytes.Length)
                {
                    videoStruct.Quality[i] = qualityBytes[i];
                }
                if (i < resolutionBytes.Length)
                {
                    videoStruct.Resolution[i] = resolutionBytes[i];
                }
            }
            return videoStruct;
        }


        /// <summary>
        /// 实体->结构体
        /// </summary>
        /// <param name="vci">实体</param>
        /// <returns>结构体</returns>
        public static Video_Codec_Infor EntityToStruct(VideoCodecInfor vci)
        {
            // A plain field-by-field copy. StructToEntity(Video_Codec_Infor) copies the same eight
            // fields back unchanged, so the pair round-trips exactly.
            var vciStruct = new Video_Codec_Infor();
            vciStruct.bitrate = vci.Bitrate;
            vciStruct.govLength = vci.GovLength;
            vciStruct.CodecType = vci.CodecType;
            vciStruct.height = vci.Height;
            vciStruct.fps = vci.Fps;
            vciStruct.rateControlType = vci.RateControlType;
            vciStruct.width = vci.Width;
            vciStruct.qValue = vci.QValue;
            return vciStruct;
        }
        
        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="domainServerForWebStream">实体</param>
        /// <returns>结构体</returns>
        public static unsafe Domain_Server_Infor EntityToStruct(DomainServerForWebStream domainServerForWebStream)
        {
            // Each text field has its own byte limit: 24 for the server, 16 for the port text and
            // 18 for the web-access value. These match the lengths
            // StructToEntity(Domain_Server_Infor) reads back. The port stays text and is never
            // parsed as a number.
            Domain_Server_Infor domainServerInfor = new Domain_Server_Infor();

            byte[] domainServerBytes = ConvertDataTypeUtil.StringToBytes(domainServerForWebStream.DomainServer);
            byte[] domainPortBytes = ConvertDataTypeUtil.StringToBytes(domainServerForWebStream.DomainPort);
            byte[] allowAccessWebBytes = ConvertDataTypeUtil.StringToBytes(domainServerForWebStream.AllowAccessWeb);

            for (int i = 0; i < Math.Min(domainServerBytes.Length, 24); i++)
            {
                domainServerInfor.DomainServer[i] = domainServerBytes[i];
            }
            for (int i = 0; i < Math.Min(domainPortBytes.Length, 16); i++)
            {
                domainServerInfor.DomainPort[i] = domainPortBytes[i];
            }
            for (int i = 0; i < Math.Min(allowAccessWebBytes.Length, 18); i++)
            {
                domainServerInfor.AllowAccessWeb[i] = allowAccessWebBytes[i];
            }
            return domainServerInfor;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="server">实体</param>
        /// <returns>结构体</returns>
        public static VI_SERVER EntityToStruct(VIInfor server)
        {
            var serverStruct = new VI_SERVER();
            // The address is packed by IpToInt and reinterpreted as uint.
            // EntityToStruct4Domain(VIInfor) instead stores the same address as text.
            // StructToEntity(VI_SERVER) casts back to int and calls IntToIp.
            serverStruct.ServerIp = (uint) ConvertDataTypeUtil.IpToInt(server.ServerIp);
            serverStruct.Port = server.Port;

            return serverStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="osd">实体</param>
        /// <returns>结构体</returns>
        public static unsafe CAMERA_OSD EntityToStruct(OSDInfor osd)
        {
            var osdStruct = new CAMERA_OSD();


            // The four display flags are ControlStatusType values stored as their integers, and
            // Enabled becomes 1 or 0. The reverse method treats any Enabled above 0 as on.
            osdStruct.TextShowFlag = (int) osd.IsShowText;
            osdStruct.DateShowFlag = (int) osd.IsShowDate;
            osdStruct.TimeShowFlag = (int) osd.IsShowTime;
            osdStruct.TranslucentFlag = (int) osd.IsTranslucent;
            osdStruct.Enabled = osd.Enabled ? 1 : 0;

            byte[] textBytes = ConvertDataTypeUtil.StringToBytes(osd.TextOverVideo);

            // The overlay text is cut at 64 bytes, the same length StructToEntity(CAMERA_OSD)
            // reads.
            for (int i = 0; i < Math.Min(textBytes.Length, 64); i++)
            {
                osdStruct.Text[i] = textBytes[i];
            }

            return osdStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="network">实体</param>
        /// <returns>结构体</returns>
        public static CAMERA_NETWORK EntityToStruct(CameraNetworkInfor network)
        {
            var networkStruct = new CAMERA_NETWORK();
            // All four addresses go through StringToIP.
            networkStruct.CameraIp = ConvertDataTypeUtil.StringToIP(network.IP);
            networkStruct.Dns = ConvertDataTypeUtil.StringToIP(network.DNS);
            networkStruct.Gateway = ConvertDataTypeUtil.StringToIP(network.Gateway);
            // IsFixed is inverted: Fixed true is stored as 0 and false as 1.
            // StructToEntity(CAMERA_NETWORK) maps 0 back to true, so the two methods have to
            // change together.
            networkStruct.IsFixed = network.Fixed ? 0 : 1;
            networkStruct.Mask = ConvertDataTypeUtil.StringToIP(network.Mask);
            return networkStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="ptz">实体</param>
        /// <returns>结构体</returns>
        public static unsafe CAMERA_PTZ EntityToStruct(PTZInfor ptz)
        {
            // The five current speeds are copied as numbers. The five speed lists travel as text,
            // each cut at 32 bytes in one shared loop. StructToEntity(CAMERA_PTZ) passes the list
            // strings to PTZInfor.GenerateList.
            var ptzStruct = new CAMERA_PTZ();
            ptzStruct.AutoSpeed = ptz.AutoSpeed;
            ptzStruct.Cap = ptz.Cap;
            ptzStruct.FocusSpeed = ptz.FocusSpeed;
            ptzStruct.PanSpeed = ptz.PanSpeed;
            ptzStruct.PitchingSpeed = ptz.PitchingSpeed;
            ptzStruct.ZoomSpeed = ptz.ZoomSpeed;

            byte[] autoSpeedListBytes = ConvertDataTypeUtil.StringToBytes(ptz.AutoSpeedList);
            byte[] focusSpeedListBytes = ConvertDataTypeUtil.StringToBytes(ptz.FocusSpeedList);
            byte[] panSpeedListBytes = ConvertDataTypeUtil.StringToBytes(ptz.PanSpeedList);
            byte[] pitchingSpeedListBytes = ConvertDataTypeUtil.StringToBytes(ptz.PitchingSpeedList);
            byte[] zoomSpeedListBytes = ConvertDataTypeUtil.StringToBytes(ptz.ZoomSpeedList);

            for (int i = 0; i < 32; i++)
            {
                if (i < autoSpeedListBytes.Length)
                {
                    ptzStruct.AutoSpeedList[i] = autoSpeedListBytes[i];
                }
                if (i < focusSpeedListBytes.Length)
                {
                    ptzStruct.FocusSpeedList[i] = focusSpeedListBytes[i];
                }
                if (i < panSpeedListBytes.Length)
                {
                    ptzStruct.PanSpeedList[i] = panSpeedListBytes[i];
                }
                if (i < pitchingSpeedListBytes.Length)
                {
                    ptzStruct.PitchingSpeedList[i] = pitchingSpeedListBytes[i];
                }
                if (i < zoomSpeedListBytes.Length)
                {
                    ptzStruct.ZoomSpeedList[i] = zoomSpeedListBytes[i];
                }
            }

            return ptzStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="clockAlarm">实体</param>
        /// <returns>结构体</returns>
        public static CLOCK_ALARM EntityToStruct(ClockAlarmInfor clockAlarm)
        {
            return new CLOCK_ALARM {Hour = clockAlarm.Hour, Minute = clockAlarm.Minute};
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="popup">实体</param>
        /// <returns>结构体</returns>
        public static unsafe RULE_ACTION_POPUP EntityToStruct(RuleActionPopupInfor popup)
        {
            // All and Num are copied, and the prompt is cut at 256 bytes.
            // StructToEntity(RULE_ACTION_POPUP) reads only the prompt back.
            var popupStruct = new RULE_ACTION_POPUP();
            popupStruct.All = popup.All;
            popupStruct.Num = popup.Num;
            byte[] promptBytes = ConvertDataTypeUtil.StringToBytes(popup.Prompt);
            for (int i = 0; i < 256; i++)
            {
                if (i < promptBytes.Length)
                {
                    popupStruct.Prompt[i] = promptBytes[i];
                }
            }
            return popupStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="ptz">实体</param>
        /// <returns>结构体</returns>
        public static RULE_ACTION_PTZ EntityToStruct(RuleActionPTZInfor ptz)
        {
            var ptzStruct = new RULE_ACTION_PTZ();
            ptzStruct.CameraId = ptz.CameraId;
            ptzStruct.Duration = ptz.Duration;
            // Existed becomes 1 or 0, and the reverse method treats any ExistFlag above 0 as true.
            // The duration and the move and return indexes are copied unchanged.
            ptzStruct.ExistFlag = ptz.Existed ? 1 : 0;
            ptzStruct.MoveToIndex = ptz.MoveToIndex;
            ptzStruct.ReturnToIndex = ptz.ReturnToIndex;
            return ptzStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="recording">实体</param>
        /// <returns>结构体</returns>
        public static unsafe RULE_ACTION_RECORDING EntityToStruct(RuleActionRecordingInfor recording)
        {
            var recordingStruct = new RULE_ACTION_RECORDING();

            // Camera ids become a 64-slot flag array: each id from 0 to 63 sets CameraList[id] to
            // 1. Ids outside that range are dropped without error, and a duplicate id just sets
            // the same flag again. For ids {5, 2, 70}, slots 2 and 5 become 1 and 70 is ignored;
            // the reverse method then rebuilds the list in ascending order as {2, 5}.
            foreach (int id in recording.CameraIds)
            {
                if (id >= 0 && id < 64)
                {
                    recordingStruct.CameraList[id] = 1;
                }
            }
            return recordingStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="warningSound">实体</param>
        /// <returns>结构体</returns>
        public static RULE_ACTION_WARNING_SOUND EntityToStruct(RuleActionWarningSoundInfor warningSound)
        {
            // All, Index and Num are copied as they are. StructToEntity(RULE_ACTION_WARNING_SOUND)
            // restores only Index.
            return new RULE_ACTION_WARNING_SOUND {All = warningSound.All, Index = warningSound.Index, Num = warningSound.Num};
        }

        /// <summary> 
        ///     实体->结构体 For NVR监控界面上添加摄像头
        /// </summary>
        /// <param name="camera">实体</param>
        /// <returns>结构体</returns>
        public static unsafe Camera_Validate EntityToStruct1(CameraInfor camera)
        {
            var vo = new Camera_Validate();

            vo.ID = camera.CameraId;
            // The address is packed with IpToInt here, whereas EntityToStruct(CameraInfor) uses
            // StringToIP. CameraUsedType goes into Sub_ID and StreamPort into RTSP_Port.
            vo.Http_Ip = ConvertDataTypeUtil.IpToInt(camera.CameraIp);
            vo.Http_Port = camera.HttpPort;
            vo.Sub_ID = camera.CameraUsedType;
            vo.RTSP_Port = camera.StreamPort;
            vo.DVR_ID = camera.DvrveId;

            byte[] nameBytes = ConvertDataTypeUtil.StringToBytes(camera.CameraName);
            byte[] vendorBytes = ConvertDataTypeUtil.StringToBytes(camera.Vendor);
            byte[] modelBytes = ConvertDataTypeUtil.StringToBytes(camera.Model);
            byte[] userNameBytes = ConvertDataTypeUtil.StringToBytes(camera.UserName);
            byte[] passwordBytes = ConvertDataTypeUtil.StringToBytes(camera.Password);

            // Name, vendor, model, user and password share one loop and are each cut at 32 bytes.
            for (int i = 0; i < 32; i++)
            {
                if (i < nameBytes.Length)
                {
                    vo.Name[i] = nameBytes[i];
                }
                if (i < vendorBytes.Length)
                {
                    vo.Vendor[i] = vendorBytes[i];
                }
                if (i < modelBytes.Length)
                {
                    vo.Model[i] = modelBytes[i];
                }
                if (i < userNameBytes.Length)
                {
                    vo.User[i] = userNameBytes[i];
                }
                if (i < passwordBytes.Length)
                {
                    vo.Pass[i] = passwordBytes[i];
                }
            }
            return vo;
        }


        /// <summary>
        /// Fills Camera_Validate1 with the same ids, ports, packed address and 32-byte strings that
        /// EntityToStruct1 writes into Camera_Validate, and also copies the camera's Guid text.
        /// </summary>
        public static unsafe Camera_Validate1 EntityToStruct2(CameraInfor camera)
        {
            var vo = new Camera_Validate1();

            vo.ID = camera.CameraId;
            vo.Http_Ip = ConvertDataTypeUtil.IpToInt(camera.CameraIp);
            vo.Http_Port = camera.HttpPort;
            vo.Sub_ID = camera.CameraUsedType;
            vo.RTSP_Port = camera.StreamPort;
            vo.DVR_ID = camera.DvrveId;

            byte[] nameBytes = ConvertDataTypeUtil.StringToBytes(camera.CameraName);
            byte[] vendorBytes = ConvertDataTypeUtil.StringToBytes(camera.Vendor);
            byte[] modelBytes = ConvertDataTypeUtil.StringToBytes(camera.Model);
            byte[] userNameBytes = ConvertDataTypeUtil.StringToBytes(camera.UserName);
            byte[] passwordBytes = ConvertDataTypeUtil.StringToBytes(camera.Password);
            byte[] guid = ConvertDataTypeUtil.StringToBytes(camera.Guid);

            for (int i = 0; i < 32; i++)
            {
                if (i < nameBytes.Length)
                {
                    vo.Name[i] = nameBytes[i];
                }
                if (i < vendorBytes.Length)
                {
                    vo.Vendor[i] = vendorBytes[i];
                }
                if (i < modelBytes.Length)
                {
                    vo.Model[i] = modelBytes[i];
                }
                if (i < userNameBytes.Length)
                {
                    vo.User[i] = userNameBytes[i];
                }
                if (i < passwordBytes.Length)
                {
                    vo.Pass[i] = passwordBytes[i];
                }
            }
            // The guid gets its own loop because its limit is 128 bytes, not the 32 used for the
            // other strings.
            for (int i = 0; i < 128; i++)
            {
                if (i < guid.Length)
                {
                    vo.guid[i] = guid[i];
                }
            }
            return vo;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="camera">实体</param>
        /// <returns>结构体</returns>
        public static unsafe CAMERA EntityToStruct(CameraInfor camera)
        {
            // Field limits differ: 64 bytes for the name, 128 for the description, and 20 each for
            // model, password, user name and vendor. These are the same lengths the CAMERA reverse
            // methods read back, so longer text returns cut.
            var cameraStruct = new CAMERA();
            cameraStruct.CameraId = camera.CameraId;
            cameraStruct.CameraIp = ConvertDataTypeUtil.StringToIP(camera.CameraIp);
            cameraStruct.CameraUsedType = camera.CameraUsedType;
            // Enabled is inverted in this struct: an enabled camera is stored as 0 and a disabled
            // one as 1. Every StructToEntity method for CAMERA in this class maps 0 back to true.
            cameraStruct.Enabled = camera.Enabled ? 0 : 1;
            cameraStruct.HttpPort = camera.HttpPort;
            cameraStruct.IconId = camera.IconId;
            // InitFlag is copied into Initied as a raw number.
            cameraStruct.Initied = camera.InitFlag;
            cameraStruct.StreamPort = camera.StreamPort;
            cameraStruct.DvrveId = camera.DvrveId;
            cameraStruct.DvrveCard = camera.DvrveCard;

            byte[] cameraNameBytes = ConvertDataTypeUtil.StringToBytes(camera.CameraName);
            byte[] descriptionBytes = ConvertDataTypeUtil.StringToBytes(camera.Description);
            byte[] macAddrBytes = ConvertDataTypeUtil.StringToBytes(camera.MacAddr);
            byte[] modelBytes = ConvertDataTypeUtil.StringToBytes(camera.Model);
            byte[] passwordBytes = ConvertDataTypeUtil.StringToBytes(camera.Password);
            byte[] userNameBytes = ConvertDataTypeUtil.StringToBytes(camera.UserName);
            byte[] vendorBytes = ConvertDataTypeUtil.StringToBytes(camera.Vendor);

            for (int i = 0; i < 64; i++)
            {
                if (i < cameraNameBytes.Length)
                {
                    cameraStruct.CameraName[i] = cameraNameBytes[i];
                }
            }

            for (int i = 0; i < 128; i++)
            {
                if (i < descriptionBytes.Length)
                {
                    cameraStruct.Description[i] = descriptionBytes[i];
                }
            }

            for (int i = 0; i < 20; i++)
            {
                if (i < modelBytes.Length)
                {
                    cameraStruct.Model[i] = modelBytes[i];
                }
                if (i < passwordBytes.Length)
                {
                    cameraStruct.Password[i] = passwordBytes[i];
                }
                if (i < userNameBytes.Length)
                {
                    cameraStruct.UserName[i] = userNameBytes[i];
                }
                if (i < vendorBytes.Length)
                {
                    cameraStruct.Vendor[i] = vendorBytes[i];
                }
            }

            try
            {
                // The MAC text must be exactly 12 characters after trimming, two hex digits per
                // byte with no separators. Any other length leaves MacAddress zero. Each pair is
                // parsed as base 16, so "1A" becomes byte 0x1A and "ff" becomes 0xFF.
                if (camera.MacAddr.Trim().Length == 12)
                {
                    char[] res = camera.MacAddr.ToCharArray();
                    string[] simcode = new string[6];
                    // The characters are split into six two-character pairs: characters 0 and 1
                    // form pair 0, 2 and 3 form pair 1, and so on up to pair 5.
                    for (int j = 0; j < res.Length; j += 2)
                    {
                        simcode[j/2] = res[j].ToString() + res[j + 1].ToString();
                    }
                    
                    for (int j = 0; j < 6; j++)
                    {
                        Int32 irtn = Convert.ToInt32(simcode[j], 16);
                        cameraStruct.MacAddress[j] = Convert.ToByte(irtn);
                    }
                }
            }
            catch(Exception ex)
            {
                // A null MacAddr or a non-hex pair throws inside the try. The exception is logged,
                // and the struct is still returned, keeping any MAC bytes set before the failure
                // and all fields filled above.
                Outputer.WriteLog("[Jane.Roe@ConvertUtil]", ex);
            }
            return cameraStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="preset">实体</param>
        /// <returns>结构体</returns>
        public static unsafe CAMERA_PRESET EntityToStruct(PresetInfor preset)
        {
            var presetStruct = new CAMERA_PRESET();
            // Index is copied and the name is cut at 64 bytes. EntityToStruct(PatrolInfor) also
            // calls this method to lay presets into its patrol buffer.
            presetStruct.Index = preset.Index;
            byte[] presetNameBytes = ConvertDataTypeUtil.StringToBytes(preset.PresetName);
            for (int i = 0; i < 64; i++)
            {
                if (i < presetNameBytes.Length)
                {
                    presetStruct.PresetName[i] = presetNameBytes[i];
                }
            }
            return presetStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="presetList">实体</param>
        /// <returns>结构体</returns>
        public static unsafe PRESET_LIST EntityToStruct(PresetListInfor presetList)
        {
            var presetListStruct = new PRESET_LIST();

            presetListStruct.CameraId = presetList.CameraId;
            presetListStruct.Count = presetList.PresetList.Count;
            // Only the header is filled. Count is the number of presets, and Size covers the
            // header plus one CAMERA_PRESET per preset: three presets give sizeof(PRESET_LIST) + 3
            // * sizeof(CAMERA_PRESET). The preset records are not written by this method.
            presetListStruct.Size = sizeof(PRESET_LIST) + (presetListStruct.Count) * sizeof(CAMERA_PRESET);

            return presetListStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="point">实体</param>
        /// <returns>结构体</returns>
        public static POINT EntityToStruct(Point point)
        {
            return new POINT {X = point.X, Y = point.Y};
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="mask">实体</param>
        /// <returns>结构体</returns>
        public static unsafe CAMERA_MASK EntityToStruct(MaskInfor mask)
        {
            var maskStruct = new CAMERA_MASK();
            // Points are flattened into one int array as X0, Y0, X1, Y1 and so on, so point i
            // lives at 2*i and 2*i+1; three points fill slots 0 to 5. Count is the number of
            // points, not the number of ints.
            maskStruct.Count = mask.Points.Count;
            for (int i = 0; i < maskStruct.Count; i++)
            {
                maskStruct.Points[2*i] = mask.Points[i].X;
                maskStruct.Points[2*i + 1] = mask.Points[i].Y;
            }
            return maskStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="licenseInfor">实体</param>
        /// <returns>结构体</returns>
        public static unsafe Out_License EntityToStruct(LicenseInfor licenseInfor)
        {
            var outLicensestruct = new Out_License();
            // Each license string has its own limit. In field order these are 512, 8, 16, 16, 128
            // and 16 bytes, the same lengths StructToEntity(Out_License) reads, so longer text
            // comes back cut.
            outLicensestruct.lisid = licenseInfor.Lisid;
            outLicensestruct.isdel = licenseInfor.Isdel;
            byte[] uselistcharBytes = ConvertDataTypeUtil.StringToBytes(licenseInfor.Uselischar);
            for (int i = 0; i < 512; i++)
            {
                if (i < uselistcharBytes.Length)
                {
                    outLicensestruct.uselischar[i] = uselistcharBytes[i];
                }
            }
            byte[] useLischBytes = ConvertDataTypeUtil.StringToBytes(licenseInfor.Uselisch);
            for (int i = 0; i < 8; i++)
            {
                if (i < useLischBytes.Length)
                {
                    outLicensestruct.uselisch[i] = useLischBytes[i];
                }
            }
            byte[] serverTypeBytes = ConvertDataTypeUtil.StringToBytes(licenseInfor.Useservertype);
            for (int i = 0; i < 16; i++)
            {
                if (i < serverTypeBytes.Length)
                {
                    outLicensestruct.useservertype[i] = serverTypeBytes[i];
                }
            }
            byte[] startBytes = ConvertDataTypeUtil.StringToBytes(licenseInfor.Usestart);
            for (int i = 0; i < 16; i++)
            {
                if (i < startBytes.Length)
                {
                    outLicensestruct.usestart[i] = startBytes[i];
                }
            }
            byte[] extBytes = ConvertDataTypeUtil.StringToBytes(licenseInfor.Useext);
            for (int i = 0; i < 128; i++)
            {
                if (i < extBytes.Length)
                {
                    outLicensestruct.useext[i] = extBytes[i];
                }
            }
            byte[] endBytes = ConvertDataTypeUtil.StringToBytes(licenseInfor.Useend);
            for (int i = 0; i < 16; i++)
            {
                if (i < endBytes.Length)
                {
                    outLicensestruct.useend[i] = endBytes[i];
                }
            }
            return outLicensestruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="ioDeviceInfo">实体</param>
        /// <returns>结构体</returns>
        public static unsafe IOBOX EntityToStruct(IODeviceInfor ioDeviceInfo)
        {
            var ioStruct = new IOBOX();
            // The id, delete flag and port are copied as numbers. Address, model, name, password
            // and vendor are copied as text in one shared loop, each checked against its own
            // length.
            ioStruct.IOBOXID = ioDeviceInfo.CameraId;
            ioStruct.IOBOXIsDel = ioDeviceInfo.IoBoxIsDel;
            ioStruct.IOBOXPort = ioDeviceInfo.HttpPort;
            byte[] cameraIpBytes = ConvertDataTypeUtil.StringToBytes(ioDeviceInfo.CameraIp);
            byte[] modelBytes = ConvertDataTypeUtil.StringToBytes(ioDeviceInfo.Model);
            byte[] cameraNameBytes = ConvertDataTypeUtil.StringToBytes(ioDeviceInfo.CameraName);
            byte[] passwordBytes = ConvertDataTypeUtil.StringToBytes(ioDeviceInfo.Password);
            byte[] vendorBytes = ConvertDataTypeUtil.StringToBytes(ioDeviceInfo.Vendor);
            for (int i = 0; i < 232; i++)
            {
                if (i < cameraIpBytes.Length)
                {
                    ioStruct.IOBOXIp[i] = cameraIpBytes[i];
                }
               
                if (i < modelBytes.Length)
                {
                    ioStruct.IOBOXModel[i] = modelBytes[i];
                }
                if (i < cameraNameBytes.Length)
                {
                    ioStruct.IOBOXName[i] = cameraNameBytes[i];
                }
                if (i < passwordBytes.Length)
                {
                    ioStruct.IOBOXPassword[i] = passwordBytes[i];
                }
                if (i < vendorBytes.Length)
                {
                    ioStruct.IOBOXVendor[i] = vendorBytes[i];
                }
            }

            return ioStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="motion">实体</param>
        /// <returns>结构体</returns>
        public static unsafe CAMERA_MOTION EntityToStruct(MotionInfor motion)
        {
            var motionStruct = new CAMERA_MOTION();
            // Enabled becomes 1 or 0, and the reverse method accepts only 1 as true. The window
            // position, size, percentage and sensitivity are copied as numbers.
            motionStruct.Enabled = motion.Enabled ? 1 : 0;
            motionStruct.Height = motion.Height;
            motionStruct.Percent = motion.Percentage;
            motionStruct.Sensitivity = motion.Sensitivity;
            motionStruct.Width = motion.Width;
            motionStruct.X = motion.X;
            motionStruct.Y = motion.Y;

            byte[] windowByts = ConvertDataTypeUtil.StringToBytes(motion.WindowName);

            // The window name is cut at 256 bytes, the length StructToEntity(CAMERA_MOTION) reads.
            for (int i = 0; i < 256; i++)
            {
                if (i < windowByts.Length)
                {
                    motionStruct.WindowName[i] = windowByts[i];
                }
            }

            return motionStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="email">实体</param>
        /// <returns>结构体</returns>
        public static unsafe EMAIL EntityToStruct(EmailInfor email)
        {
            var emailStruct = new EMAIL();
            // ServerType is 49 when IsUrl is set and 50 otherwise; no other value is produced.
            emailStruct.ServerType = ((byte) (email.IsUrl ? 49 : 50));
            byte[] contentBytes = ConvertDataTypeUtil.StringToBytes(email.Content);
            byte[] passwordBytes = ConvertDataTypeUtil.StringToBytes(email.Password);
            byte[] recieverBytes = ConvertDataTypeUtil.StringToBytes(email.RecieverEmail);
            byte[] senderBytes = ConvertDataTypeUtil.StringToBytes(email.SenderEmail);
            byte[] serverAddressBytes = ConvertDataTypeUtil.StringToBytes(email.ServerAddress);
            byte[] subjectBytes = ConvertDataTypeUtil.StringToBytes(email.Subject);
            byte[] userNameBytes = ConvertDataTypeUtil.StringToBytes(email.UserName);

            // The seven text fields share one loop and are each cut at 1024 bytes.
            for (int i = 0; i < 1024; i++)
            {
                if (i < contentBytes.Length)
                {
                    emailStruct.Content[i] = contentBytes[i];
                }
                if (i < passwordBytes.Length)
                {
                    emailStruct.Password[i] = passwordBytes[i];
                }
                if (i < recieverBytes.Length)
                {
                    emailStruct.Reciever[i] = recieverBytes[i];
                }
                if (i < senderBytes.Length)
                {
                    emailStruct.Sender[i] = senderBytes[i];
                }
                if (i < serverAddressBytes.Length)
                {
                    emailStruct.ServerAddress[i] = serverAddressBytes[i];
                }
                if (i < subjectBytes.Length)
                {
                    emailStruct.Subject[i] = subjectBytes[i];
                }
                if (i < userNameBytes.Length)
                {
                    emailStruct.UserName[i] = userNameBytes[i];
                }
            }

            return emailStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="sms">实体</param>
        /// <returns>结构体</returns>
        public static unsafe SMS EntityToStruct(SMSInfor sms)
        {
            var smsStruct = new SMS();
            // GAP and PIN are copied as numbers. The telephone list and the message text each take
            // up to 1024 bytes in one shared loop.
            smsStruct.GAP = sms.GAP;
            smsStruct.PIN = sms.PIN;
            byte[] telephoneBytes = ConvertDataTypeUtil.StringToBytes(sms.TelephoneList);
            byte[] messageBytes = ConvertDataTypeUtil.StringToBytes(sms.MessageContent);

            for (int i = 0; i < 1024; i++)
            {
                if (i < telephoneBytes.Length)
                {
                    smsStruct.TelephoneList[i] = telephoneBytes[i];
                }
                if (i < messageBytes.Length)
                {
                    smsStruct.MessageContent[i] = messageBytes[i];
                }
            }

            return smsStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="dio">实体</param>
        /// <returns>结构体</returns>
        public static unsafe DIO EntityToStruct(DIOInfor dio)
        {
            var dioStruct = new DIO();

            dioStruct.DioPort = dio.DioPort;
            dioStruct.DioType = dio.DioType;

            // The status list is first flattened into one string by dio.RevertDioStatusList.
            // StructToEntity(DIO) passes that text to InitializeDioStatusList instead of storing
            // it directly. List, name and status are each cut at 128 bytes.
            byte[] listBytes = ConvertDataTypeUtil.StringToBytes(dio.RevertDioStatusList());
            byte[] nameBytes = ConvertDataTypeUtil.StringToBytes(dio.DioName);
            byte[] statusBytes = ConvertDataTypeUtil.StringToBytes(dio.DioStatus);

            for (int i = 0; i < 128; i++)
            {
                if (i < listBytes.Length)
                {
                    dioStruct.List[i] = listBytes[i];
                }
                if (i < nameBytes.Length)
                {
                    dioStruct.Name[i] = nameBytes[i];
                }
                if (i < statusBytes.Length)
                {
                    dioStruct.Status[i] = statusBytes[i];
                }
            }

            return dioStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="relayOutput">实体</param>
        /// <returns>结构体</returns>
        public static RULE_ACTION_RELAY_OUTPUT EntityToStruct(RuleActionRelayOutputInfor relayOutput)
        {
            var relayOutputStruct = new RULE_ACTION_RELAY_OUTPUT();
            relayOutputStruct.CameraId = relayOutput.CameraId;
            // Count is fixed at 1, so each struct describes a single relay port.
            relayOutputStruct.Count = 1;
            relayOutputStruct.Duration = relayOutput.Duration;
            // Status and ReturnStatus always hold opposite values: enabling gives Status 1 and
            // ReturnStatus 0, and disabling gives the reverse. StructToEntity restores Enabled
            // from Status alone.
            relayOutputStruct.Status = relayOutput.Enabled ? 1 : 0;
            relayOutputStruct.Port = relayOutput.Port;
            relayOutputStruct.ReturnStatus = relayOutput.Enabled ? 0 : 1;
            return relayOutputStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="daily">实体</param>
        /// <returns>结构体</returns>
        public static unsafe DAILY_SCHEDULE EntityToStruct(DailyScheduleInfor daily)
        {
            var dailyStruct = new DAILY_SCHEDULE();

            dailyStruct.CameraId = daily.CameraId;
            dailyStruct.GlobalFlag = daily.IsGlobalSchedule ? 1 : 0;
            // Both flags are stored as 1 or 0. StructToEntity(DAILY_SCHEDULE) reads GlobalFlag
            // back but not ScheduleType.
            dailyStruct.ScheduleType = daily.IsWeeklySchedule ? 1 : 0;

            // The schedule date is split into three integers, which the reverse method passes to
            // the DateTime constructor.
            dailyStruct.Year = daily.ScheduleDate.Year;
            dailyStruct.Month = daily.ScheduleDate.Month;
            dailyStruct.Day = daily.ScheduleDate.Day;

            // Exactly 24 grid entries are copied, so daily.ScheduleGrids must hold at least 24, or
            // its indexer throws.
            for (int i = 0; i < 24; i++)
            {
                dailyStruct.ScheduleGrids[i] = daily.ScheduleGrids[i];
            }

            return dailyStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="weekly">实体</param>
        /// <returns>结构体</returns>
        public static unsafe WEEKLY_SCHEDULE EntityToStruct(WeeklyScheduleInfor weekly)
        {
            var weeklyStruct = new WEEKLY_SCHEDULE();

            weeklyStruct.CameraId = weekly.CameraId;
            weeklyStruct.GlobalFlag = weekly.IsGlobalSchedule ? 1 : 0;
            weeklyStruct.ScheduleType = weekly.IsWeeklySchedule ? 1 : 0;

            // Copies 168 grid entries, seven times the 24 of the daily schedule. The entity's grid
            // must hold at least 168, or its indexer throws.
            for (int i = 0; i < 168; i++)
            {
                weeklyStruct.ScheduleGrids[i] = weekly.ScheduleGrids[i];
            }

            return weeklyStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="patrol">实体</param>
        /// <returns>结构体</returns>
        public static unsafe CAMERA_PATROL EntityToStruct(PatrolInfor patrol)
        {
            // PatrolList holds up to 30 presets packed back to back, each as the raw bytes of a
            // CAMERA_PRESET.
            var patrolStruct = new CAMERA_PATROL();

            patrolStruct.Actived = patrol.Actived ? 1 : 0;
            patrolStruct.DwellingTime = patrol.DwellingTime;
            patrolStruct.RunTime = patrol.RunTime;
            // Count is capped at 30: with 35 presets, Count is 30 and presets 30 to 34 are
            // dropped.
            patrolStruct.Count = Math.Min(patrol.PresetList.Count, 30);

            for (int i = 0; i < 30; i++)
            {
                PresetInfor preset = null;

                if (patrol.PresetList.Count > i)
                {
                    preset = patrol.PresetList[i];
                }

                if (preset != null)
                {
                    CAMERA_PRESET presetStruct = EntityToStruct(preset);

                    // The converted preset is copied byte for byte through a pointer to the local
                    // struct. Preset i starts at byte i * sizeof(CAMERA_PRESET), so with a record
                    // size of s, preset 2 occupies bytes 2s to 3s - 1.
                    byte* p = (byte*) &presetStruct;

                    for (int j = 0; j < sizeof (CAMERA_PRESET); j++)
                    {
                        patrolStruct.PatrolList[i*sizeof (CAMERA_PRESET) + j] = p[j];
                    }
                }
                else
                {
                    // Slots past the end of PresetList, and null entries inside it, are filled
                    // with zero bytes. A null entry still counts toward Count, because Count is
                    // taken from PresetList.Count.
                    for (int j = 0; j < sizeof (CAMERA_PRESET); j++)
                    {
                        patrolStruct.PatrolList[i*sizeof (CAMERA_PRESET) + j] = (byte) 0;
                    }
                }
            }

            return patrolStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="popup">实体</param>
        /// <returns>结构体</returns>
        public static unsafe POPUP EntityToStruct(PopupInfor popup)
        {
            var popupStruct = new POPUP();

            popupStruct.CameraId = popup.CameraId;
            popupStruct.EventType = popup.EventType;
            popupStruct.subType = popup.SubType;
            byte[] cameraNameBytes = ConvertDataTypeUtil.StringToBytes(popup.CameraName);
            byte[] contentBytes = ConvertDataTypeUtil.StringToBytes(popup.Content);
            byte[] serverIdBytes = ConvertDataTypeUtil.StringToBytes(popup.ServerId);
            // The occurrence time is written as the 14-character yyyyMMddHHmmss text, and
            // StructToEntity(POPUP) parses those same character positions back.
            byte[] occurTimeBytes = ConvertDataTypeUtil.StringToBytes(popup.OccurTime.ToString("yyyyMMddHHmmss"));

            // Camera name, content, server id and time share one loop and are each cut at 256
            // bytes.
            for (int i = 0; i < 256; i++)
            {
                if (i < cameraNameBytes.Length)
                {
                    popupStruct.CameraName[i] = cameraNameBytes[i];
                }
                if (i < contentBytes.Length)
                {
                    popupStruct.Content[i] = contentBytes[i];
                }
                if (i < serverIdBytes.Length)
                {
                    popupStruct.ServerId[i] = serverIdBytes[i];
                }
                if (i < occurTimeBytes.Length)
                {
                    popupStruct.OccurTime[i] = occurTimeBytes[i];
                }
            }

            return popupStruct;
        }

        /// <summary>
        ///     实体->结构体
        /// </summary>
        /// <param name="server">实体</param>
        /// <returns>结构体</returns>
        public static unsafe NVR_SERVER EntityToStruct4Domain(ServerInfor server)
        {
            var serverStruct = new NVR_SERVER();
            // All eight strings are copied in one loop of up to 256 bytes each. ServerId goes into
            // OldMid and ServerIdInDomain into UniqueId, the fields StructToEntity(NVR_SERVER)
            // reads them back from.
            byte[] domainNameBytes = ConvertDataTypeUtil.StringToBytes(server.DomainName);
            byte[] nameBytes = ConvertDataTypeUtil.StringToBytes(server.ServerName);
            byte[] vendorBytes = ConvertDataTypeUtil.StringToBytes(server.Vendor);
            byte[] ipBytes = ConvertDataTypeUtil.StringToBytes(server.ServerIp);
            byte[] serverIdBytes = ConvertDataTypeUtil.StringToBytes(server.ServerId);
            byte[] serverIdInDomainBytes = ConvertDataTypeUtil.StringToBytes(server.ServerIdInDomain);
            byte[] groupIpBytes = ConvertDataTypeUtil.StringToBytes(server.GroupIp);
            byte[] domainIpBytes = ConvertDataTypeUtil.StringToBytes(server.DomainIp);

            for (int i = 0; i < 256; i++)
            {
                if (i < domainNameBytes.Length)
                {
                    serverStruct.DomainName[i] = domainNameBytes[i];
                }
                if (i < nameBytes.Length)
                {
                    serverStruct.NvrName[i] = nameBytes[i];
                }
                if (i < vendorBytes.Length)
                {
                    serverStruct.Vendor[i] = vendorBytes[i];
                }
                if (i < ipBytes.Length)
                {
                    serverStruct.ServerIp[i] = ipBytes[i];
                }
                if (i < serverIdBytes.Length)
                {
                    serverStruct.OldMid[i] = serverIdBytes[i];
                }
                if (i < serverIdInDomainBytes.Length)
                {
                    serverStruct.UniqueId[i] = serverIdInDomainBytes[i];
                }
                if (i < groupIpBytes.Length)
                {
                    serverStruct.GroupIp[i] = groupIpBytes[i];
                }
                if (i < domainIpBytes.Length)
                {
                    serverStruct.DomainIp[i] = domainIpBytes[i];
                }
            }
            serverStruct.BroadcastPort = server.BroadcastPort;
            serverStruct.MessagePort = server.MessagePort;
            serverStruct.DomainPort = server.DomainPort;
            // OnlineFlag is a short 1 or 0. The reverse method counts only exactly 1 as online.
            serverStruct.OnlineFlag = (short) (server.Onlined ? 1 : 0);
            return serverStruct;
        }

        /// <summary>
        /// Stores the server address as text, cut at 64 bytes, together with the port.
        /// EntityToStruct(VIInfor) instead packs the address into an integer.
        /// StructToEntity(VI_SERVER_SB) reads this text back with length 64.
        /// </summary>
        public static unsafe VI_SERVER_SB EntityToStruct4Domain(VIInfor server)
        {
            var vis = new VI_SERVER_SB();
            byte[] serverIpBytes = ConvertDataTypeUtil.StringToBytes(server.ServerIp);
            for (int i = 0; i < 64; i++)
            {
                if (i < serverIpBytes.Length)
                {
                    vis.ip[i] = serverIpBytes[i];
                }
            }
            vis.port = server.Port;
            return vis;
        }

        /// <summary>
        /// 实体->结构体
        /// </summary>
        /// <param name="storageInfor">实体</param>
        /// <returns>结构体</returns>
        public static unsafe PT_INFOR EntitytoStructStorage(StorageInfor storageInfor)
        {
            var ptInfor = new PT_INFOR();

            #region datatype
            // The data-type text is a comma-separated set whose codes add one bit per member: OS
            // is 1, APP 2, LOG 4 and VIDEO 8, so "OS,APP,LOG" gives 1 + 2 + 4 = 7. Only the listed
            // spellings and orders match. "SO,LOG" is a second spelling of 5, and any other text,
            // such as "APP,OS", leaves the field at 0, the same as "NO".
            switch (storageInfor.dataType)
            {
                case "NO":
                    ptInfor.dataType = 0;
                    break;
                case "OS":
                    ptInfor.dataType = 1;
                    break;
                case "APP":
                    ptInfor.dataType = 2;
                    break;
                case "OS,APP":
                    ptInfor.dataType = 3;
                    break;
                case "LOG":
                    ptInfor.dataType = 4;
                    break;
                case "SO,LOG":
                case "OS,LOG":
                    ptInfor.dataType = 5;
                    break;
                case "APP,LOG":
                    ptInfor.dataType = 6;
                    break;
                case "OS,APP,LOG":
                    ptInfor.dataType = 7;
                    break;
                case "VIDEO":
                    ptInfor.dataType = 8;
                    break;
                case "OS,VIDEO":
                    ptInfor.dataType = 9;
                    break;
                case "APP,VIDEO":
                    ptInfor.dataType = 10;
                    break;
                case "OS,APP,VIDEO":
                    ptInfor.dataType = 11;
                    break;
                case "LOG,VIDEO":
                    ptInfor.dataType = 12;
                    break;
                case "OS,LOG,VIDEO":
                    ptInfor.dataType = 13;
                    break;
                case "APP,LOG,VIDEO":
                    ptInfor.dataType = 14;
                    break;
                case "OS,APP,LOG,VIDEO":
                    ptInfor.dataType = 15;
                    break;
            }
            #endregion
            ptInfor.diskno = storageInfor.diskno;
            #region disktype
            // Disk type names map to fixed codes, with RESERVED mapped to 127. An unmatched name,
            // including one in different case such as "sata", leaves 0, the same as UNKNOWN.
            switch (storageInfor.diskType)//磁盘类型
            {
                case "UNKNOWN":
                    ptInfor.diskType = 0;
                    break;
                case "SCSI":
                    ptInfor.diskType = 1;
                    break;
                case "ATAPI":
                    ptInfor.diskType = 2;
                    break;
                case "ATA":
                    ptInfor.diskType = 3;
                    break;
                case "1394":
                    ptInfor.diskType = 4;
                    break;
                case "SSA":
                    ptInfor.diskType = 5;
                    break;
                case "FIBRE":
                    ptInfor.diskType = 6;
                    break;
                case "USB":
                    ptInfor.diskType = 7;
                    break;
                case "RAID":
                    ptInfor.diskType = 8;
                    break;
                case "iSCSI":
                    ptInfor.diskType = 9;
                    break;
                case "SAS":
                    ptInfor.diskType = 10;
                    break;
                case "SATA":
                    ptInfor.diskType = 11;
                    break;
                case "RESERVED":
                    ptInfor.diskType = 127;
                    break;
            }
            #endregion


            // The path is the drive letter, a colon, a backslash and FillName: drive "D" with
            // FillName "rec" gives "D:\rec". Each char is cast straight to a byte, keeping only
            // its low 8 bits. The first 16 are stored, and shorter paths are padded with zero
            // bytes.
            string tmpdrv = string.Format("{0}:\\{1}", storageInfor.drive, storageInfor.FillName);

            for (int i = 0; i < 16; i++)
            {
                if (i < tmpdrv.Length)
                {
                    ptInfor.drive[i] = (byte)tmpdrv[i];
                }
                else
                {
                    ptInfor.drive[i] = 0x00;
                }
            }
            // Both enable and online use exact, case-sensitive matches: only "Enable" and "YES"
            // give 1, and anything else gives 0.
            if (storageInfor.enable == "Enable")
            {
                ptInfor.enable = 0x01;
            }
            else
            {
                ptInfor.enable = 0x00;
            }
            ptInfor.freesize = storageInfor.freesize;
            if (storageInfor.online == "YES")
            {
                ptInfor.online = 0x01;
            }
            else
            {
                ptInfor.online = 0x00;
            }
            ptInfor.ptno = storageInfor.ptno;

            #region raidlevel
            // "--" and any text starting with "Non-RAID" give 0, and any text starting with "JB"
            // gives 11. Any other text must be a whole number for Convert.ToInt32, which throws
            // FormatException otherwise. A null raidLevel throws NullReferenceException at
            // StartsWith.
            if (storageInfor.raidLevel == "--")
            {
                ptInfor.raidLevel = 0x00;
            }
            else
            {
                if (storageInfor.raidLevel.StartsWith("JB"))
                {
                    ptInfor.raidLevel = 11;
                }
                else if (storageInfor.raidLevel.StartsWith("Non-RAID"))
                {
                    ptInfor.raidLevel = 0;
                }
                else
                {
                    ptInfor.raidLevel = Convert.ToInt32(storageInfor.raidLevel);
                }
            }
            #endregion



            // Serial number characters are cast to bytes the same way as the path and padded to 64
            // with zeros. A null serial number throws at Length.
            for (int i = 0; i < 64; i++)
            {
                if (i < storageInfor.szDiskSerialNumber.Length)
                {
                    ptInfor.szDiskSerialNumber[i] = (byte) storageInfor.szDiskSerialNumber[i];
                }
                else
                {
                    ptInfor.szDiskSerialNumber[i] = 0x00;
                }
            }
            ptInfor.taltolsize = storageInfor.taltolsize;
            return ptInfor;

        }

        /// <summary>
        /// Builds PT_INFOR with the same data-type and disk-type tables as EntitytoStructStorage.
        /// The drive path and a log path get 260-byte buffers filled through StringToBytes instead
        /// of a char cast, and the raid text is mapped to a different code set through an
        /// intermediate level.
        /// </summary>
        public static unsafe PT_INFOR EntitytoStructNew(StorageInfor storageInfor)
        {
            var ptInfor = new PT_INFOR();

            #region datatype
            switch (storageInfor.dataType)
            {
                case "NO":
                    ptInfor.dataType = 0;
                    break;
                case "OS":
                    ptInfor.dataType = 1;
                    break;
                case "APP":
                    ptInfor.dataType = 2;
                    break;
                case "OS,APP":
                    ptInfor.dataType = 3;
                    break;
                case "LOG":
                    ptInfor.dataType = 4;
                    break;
                case "SO,LOG":
                case "OS,LOG":
                    ptInfor.dataType = 5;
                    break;
                case "APP,LOG":
                    ptInfor.dataType = 6;
                    break;
                case "OS,APP,LOG":
                    ptInfor.dataType = 7;
                    break;
                case "VIDEO":
                    ptInfor.dataType = 8;
                    break;
                case "OS,VIDEO":
                    ptInfor.dataType = 9;
                    break;
                case "APP,VIDEO":
                    ptInfor.dataType = 10;
                    break;
                case "OS,APP,VIDEO":
                    ptInfor.dataType = 11;
                    break;
                case "LOG,VIDEO":
                    ptInfor.dataType = 12;
                    break;
                case "OS,LOG,VIDEO":
                    ptInfor.dataType = 13;
                    break;
                case "APP,LOG,VIDEO":
                    ptInfor.dataType = 14;
                    break;
                case "OS,APP,LOG,VIDEO":
                    ptInfor.dataType = 15;
                    break;
            }
            #endregion
            ptInfor.diskno = storageInfor.diskno;
            #region disktype
            switch (storageInfor.diskType)//磁盘类型
            {
                case "UNKNOWN":
                    ptInfor.diskType = 0;
                    break;
                case "SCSI":
                    ptInfor.diskType = 1;
                    break;
                case "ATAPI":
                    ptInfor.diskType = 2;
                    break;
                case "ATA":
                    ptInfor.diskType = 3;
                    break;
                case "1394":
                    ptInfor.diskType = 4;
                    break;
                case "SSA":
                    ptInfor.diskType = 5;
                    break;
                case "FIBRE":
                    ptInfor.diskType = 6;
                    break;
                case "USB":
                    ptInfor.diskType = 7;
                    break;
                case "RAID":
                    ptInfor.diskType = 8;
                    break;
                case "iSCSI":
                    ptInfor.diskType = 9;
                    break;
                case "SAS":
                    ptInfor.diskType = 10;
                    break;
                case "SATA":
                    ptInfor.diskType = 11;
                    break;
                case "RESERVED":
                    ptInfor.diskType = 127;
                    break;
            }
            #endregion


            // This is the same drive, colon, backslash and FillName text. The loop is bounded by
            // the character count but indexes the converted bytes, so it requires StringToBytes to
            // return at least one byte per character.
            string tmpdrv = storageInfor.drive + ":\\" + storageInfor.FillName;
            byte[] driveBytes = ConvertDataTypeUtil.StringToBytes(tmpdrv);
            for (int i = 0; i < 260; i++)
            {
                if(i<tmpdrv.Length)
                {
                    ptInfor.drive[i] = Convert.ToByte(driveBytes[i]);
                }
                else
                {
                    ptInfor.drive[i] = 0x00;
                }
            }
            // The log path follows the same pattern and the same per-character bound. A null
            // LogPath throws at Length.
            byte[] logPathBytes = ConvertDataTypeUtil.StringToBytes(storageInfor.LogPath);
            for (int i = 0; i < 260; i++)
            {
                if (i < storageInfor.LogPath.Length)
                {
                    ptInfor.logPath[i] = Convert.ToByte(logPathBytes[i]);
                }
                else
                {
                    ptInfor.logPath[i] = 0x00;
                }
            }
            if (storageInfor.enable == "Enable")
            {
                ptInfor.enable = 0x01;
            }
            else
            {
                ptInfor.enable = 0x00;
            }
            ptInfor.freesize = storageInfor.freesize;
            if (storageInfor.online == "YES")
            {
                ptInfor.online = 0x01;
            }
            else
            {
                ptInfor.online = 0x00;
            }
            ptInfor.ptno = storageInfor.ptno;

            #region raidlevel
            // raidLevel first receives an intermediate level, and the switch below turns that
            // level into the stored code. "--" skips this step and stores 0 directly.
            int raidLevel;
            if (storageInfor.raidLevel == "--")
            {
                ptInfor.raidLevel = 0x00;
            }
            else
            {
                if (storageInfor.raidLevel.StartsWith("JB"))
                {
                    raidLevel = 7;
                }
                else if (storageInfor.raidLevel.StartsWith("Non-RAID"))
                {
                    raidLevel = 0;
                }
                else
                {
                    raidLevel = Convert.ToInt32(storageInfor.raidLevel);
                }
                // The intermediate level is translated as 0 to 2, 1 to 3, 3 to 5, 5 to 7, 6 to 9
                // and 7 to 11. So "5" yields 7, a "JB" prefix (taken as 7) yields 11, and
                // "Non-RAID" (taken as 0) yields 2. Any other number, such as 2 or 10, matches no
                // case and leaves the field at its zero default.
                switch (raidLevel)
                {
                    case 0:
                        ptInfor.raidLevel = 2;
                        break;
                    case 1:
                        ptInfor.raidLevel = 3;
                        break;
                    case 3:
                        ptInfor.raidLevel = 5;
                        break;
                    case 5:
                        ptInfor.raidLevel = 7; 
                        break;
                    case 6:
                        ptInfor.raidLevel = 9;
                        break;
                    case 7:
                        ptInfor.raidLevel = 11;
                        break;

                }
            }
            #endregion

            // The serial number is converted with StringToBytes and padded to 64 bytes, bounded by
            // character count like the paths above.
            byte[] diskSerialNumberBytes = ConvertDataTypeUtil.StringToBytes(storageInfor.szDiskSerialNumber);
            for (int i = 0; i < 64; i++)
            {
                if (i < storageInfor.szDiskSerialNumber.Length)
                {
                    ptInfor.szDiskSerialNumber[i] = Convert.ToByte(diskSerialNumberBytes[i]);
                }
                else
                {
                    ptInfor.szDiskSerialNumber[i] = 0x00;
                }
            }
            ptInfor.taltolsize = storageInfor.taltolsize;
            return ptInfor;

        }

        /// <summary>
        /// 实体->结构体
        /// </summary>
        /// <param name="webStreamNVRInfor">实体</param>
        /// <returns>结构体</returns>
        public static unsafe WebStream_NVR_Infor EntityToStruct(WebStreamServiceNVRInfor webStreamNVRInfor)
        {
            var webStreamStruct = new WebStream_NVR_Infor();
            // id and port are copied as numbers. Each of the six strings has its own Math.Min
            // bound of 32 bytes, the same length StructToEntity(WebStream_NVR_Infor) reads back,
            // so longer text returns cut.
            webStreamStruct.id = webStreamNVRInfor.Id;
            webStreamStruct.port = webStreamNVRInfor.Port;

            byte[] typeBytes = ConvertDataTypeUtil.StringToBytes(webStreamNVRInfor.CameraType);
            byte[] modelBytes = ConvertDataTypeUtil.StringToBytes(webStreamNVRInfor.CameraModel);
            byte[] nameBytes = ConvertDataTypeUtil.StringToBytes(webStreamNVRInfor.CameraName);
            byte[] userBytes = ConvertDataTypeUtil.StringToBytes(webStreamNVRInfor.UserName);
            byte[] passBytes = ConvertDataTypeUtil.StringToBytes(webStreamNVRInfor.Password);
            byte[] ipBytes = ConvertDataTypeUtil.StringToBytes(webStreamNVRInfor.NvrIP);

            for (int i = 0; i < Math.Min(typeBytes.Length, 32); i++)
            {
                webStreamStruct.type[i] = typeBytes[i];
            }
            for (int i = 0; i < Math.Min(modelBytes.Length, 32); i++)
            {
                webStreamStruct.model[i] = modelBytes[i];
            }
            for (int i = 0; i < Math.Min(nameBytes.Length, 32); i++)
            {
                webStreamStruct.name[i] = nameBytes[i];
            }
            for (int i = 0; i < Math.Min(userBytes.Length, 32); i++)
            {
                webStreamStruct.user[i] = userBytes[i];
            }
            for (int i = 0; i < Math.Min(passBytes.Length, 32); i++)
            {
                webStreamStruct.pass[i] = passBytes[i];
            }
            for (int i = 0; i < Math.Min(ipBytes.Length, 32); i++)
            {
                webStreamStruct.ip[i] = ipBytes[i];
            }
            return webStreamStruct;
        }

        /// <summary>
        /// 实体->结构体
        /// </summary>
        /// <param name="p2pMapInfor">实体</param>
        /// <returns>结构体</returns>
        public static unsafe P2P_MAP EntityToStruct(P2PMapInfor p2pMapInfor)
        {
            var p2pMap = new P2P_MAP();

            // Type, key and value each take at most 40 bytes, the length StructToEntity(P2P_MAP)
            // reads.
            byte[] typeBytes = ConvertDataTypeUtil.StringToBytes(p2pMapInfor.Type);
            byte[] keyBytes = ConvertDataTypeUtil.StringToBytes(p2pMapInfor.Key);
            byte[] valueBytes = ConvertDataTypeUtil.StringToBytes(p2pMapInfor.Value);

            for (int i = 0; i < Math.Min(typeBytes.Length, 40); i++)
            {
                p2pMap.type[i] = typeBytes[i];
            }
            for (int i = 0; i < Math.Min(keyBytes.Length, 40); i++)
            {
                p2pMap.key[i] = keyBytes[i];
            }
            for (int i = 0; i < Math.Min(valueBytes.Length, 40); i++)
            {
                p2pMap.value[i] = valueBytes[i];
            }
            return p2pMap;
        }

        /// <summary>
        /// 实体->结构体
        /// </summary>
        /// <param name="cvsm">实体</param>
        /// <returns>结构体</returns>
        public static unsafe Client_Video_Station_Message EntityToStruct(ClientVideoStationMessageInfor cvsm)
        {
            var messageStruct = new Client_Video_Station_Message();

            // The command is cut at 64 bytes and the content at 2048, the lengths
            // StructToEntity(Client_Video_Station_Message) reads.
            byte[] commandBytes = ConvertDataTypeUtil.StringToBytes(cvsm.Command);
            byte[] contentBytes = ConvertDataTypeUtil.StringToBytes(cvsm.Content);

            for (int i = 0; i < Math.Min(commandBytes.Length, 64); i++)
            {
                messageStruct.Command[i] = commandBytes[i];
            }
            for (int i = 0; i < Math.Min(contentBytes.Length, 2048); i++)
            {
                messageStruct.Content[i] = contentBytes[i];
            }
            return messageStruct;
        }

        /// <summary>
        /// 实体->结构体
        /// </summary>
        /// <param name="netinfor">实体</param>
        /// <returns>结构体</returns>
        public static unsafe NVR_NETCONNECTION EntityToStruct(NvrNetConnetionInfor netinfor)
        {
            NVR_NETCONNECTION Net = new NVR_NETCONNECTION();
            // The DHCP status is copied as a number. The ten strings share one loop of up to 512
            // bytes each. StructToEntity(NVR_NETCONNECTION) reads them back with 128 bytes for
            // most fields, 256 for the MAC, 8 for the state and 512 for the description.
            Net.nvrdhcpstatus= netinfor.NvrDHCPStatus;
            byte[] nvrnetipBytes = ConvertDataTypeUtil.StringToBytes(netinfor.NvrNetIP);
            byte[] nvrnetmaskBytes = ConvertDataTypeUtil.StringToBytes(netinfor.NvrNetMask);
            byte[] nvrnetdescriptionBytes = ConvertDataTypeUtil.StringToBytes(netinfor.NvrNetDescription);
            byte[] nvrnetgateBytes = ConvertDataTypeUtil.StringToBytes(netinfor.NvrNetGate);
            byte[] nvrnetname1Bytes = ConvertDataTypeUtil.StringToBytes(netinfor.NvrNetName1);
            byte[] nvrnetname2Bytes = ConvertDataTypeUtil.StringToBytes(netinfor.NvrNetName2);
            byte[] nvrnetdns1Bytes = ConvertDataTypeUtil.StringToBytes(netinfor.NvrNetDns1);
            byte[] nvrnetdns2Bytes = ConvertDataTypeUtil.StringToBytes(netinfor.NvrNetDns2);
            byte[] nvrnetstateBytes = ConvertDataTypeUtil.StringToBytes(netinfor.NvrNetState);
            byte[] nvrnetmacaddress = ConvertDataTypeUtil.StringToBytes(netinfor.NvrNetMacAddress);
            for (int i = 0; i < 512; i++)
            {
                if (i < nvrnetstateBytes.Length)
                {
                    Net.nvrnetstate[i] = nvrnetstateBytes[i];
                }

                if (i < nvrnetdns1Bytes.Length)
                {
                    Net.nvrnetdns1[i] = nvrnetdns1Bytes[i];
                }
                if (i < nvrnetdns2Bytes.Length)
                {
                    Net.nvrnetdns2[i] = nvrnetdns2Bytes[i];
                }
                if (i < nvrnetgateBytes.Length)
                {
                    Net.nvrnetgate[i] = nvrnetgateBytes[i];
                }
                if (i < nvrnetipBytes.Length)
                {
                    Net.nvrnetip[i] = nvrnetipBytes[i];
                }
                if (i < nvrnetmaskBytes.Length)
                {
                    Net.nvrnetmask[i] = nvrnetmaskBytes[i];
                }
                if (i < nvrnetname1Bytes.Length)
                {
                    Net.nvrnetname1[i] = nvrnetname1Bytes[i];
                }
                if (i < nvrnetname2Bytes.Length)
                {
                    Net.nvrnetname2[i] = nvrnetname2Bytes[i];
                }
                if (i < nvrnetmacaddress.Length)
                {
                    Net.nvrnetmacaddress[i] = nvrnetmacaddress[i];
                }
                if (i < nvrnetdescriptionBytes.Length)
                {
                    Net.nvrnetdescription[i] = nvrnetdescriptionBytes[i];
                }
            }
            return Net;
        }

        #endregion

        #region 结构体->实体

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="ddns">结构体</param>
        /// <returns>实体</returns>
        public static unsafe DDNSInfor StructToEntity(DDNS_CFG ddns)
        {
            // Reads each of the four buffers as text of length 64, the same span
            // EntityToStruct(DDNSInfor) writes.
            return new DDNSInfor
            {
                Vendor = ConvertDataTypeUtil.PointToString(ddns.vendor, 64),
                UserName = ConvertDataTypeUtil.PointToString(ddns.username, 64),
                Password = ConvertDataTypeUtil.PointToString(ddns.password, 64),
                HostName = ConvertDataTypeUtil.PointToString(ddns.hostname, 64)
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="iobox">结构体</param>
        /// <returns>实体</returns>
        public static unsafe IODeviceInfor StructToEntity(IOBOX iobox)
        {
            // Also reads the DI and DO counts and UserName, which EntityToStruct(IODeviceInfor)
            // does not write. Text fields are read with 32 bytes, except password and address,
            // which use 64.
            return new IODeviceInfor()
            {
                CameraName = ConvertDataTypeUtil.PointToString(iobox.IOBOXName, 32),
                IoBoxDiCount = iobox.IOBOXDiCount,
                IoBoxDoCount = iobox.IOBOXDoCount,
                CameraId = iobox.IOBOXID,
                Model = ConvertDataTypeUtil.PointToString(iobox.IOBOXModel, 32),
                UserName = ConvertDataTypeUtil.PointToString(iobox.UserName, 32),
                Password = ConvertDataTypeUtil.PointToString(iobox.IOBOXPassword, 64),
                Vendor = ConvertDataTypeUtil.PointToString(iobox.IOBOXVendor, 32),
                IoBoxIsDel = iobox.IOBOXIsDel,
                CameraIp = ConvertDataTypeUtil.PointToString(iobox.IOBOXIp, 64),
                HttpPort = iobox.IOBOXPort,

            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="server">结构体</param>
        /// <returns>实体</returns>
        public static unsafe DomainInfor StructToEntity(DOMAIN_SERVER server)
        {
            // Only the name, id and address come from the struct. GroupIp and the two ports come
            // from static Environments values, so they reflect those settings at call time rather
            // than anything in the struct.
            return new DomainInfor
            {
                DomainName = ConvertDataTypeUtil.PointToString(server.DomainName, 128),
                DomainId = ConvertDataTypeUtil.PointToString(server.UniqueId, 128),
                DomainIp = ConvertDataTypeUtil.PointToString(server.ServerIp, 64),
                GroupIp = Environments.NvrGroupIp,
                CommPort = Environments.CommunicationPort,
                DownloadLogPort = Environments.DownloadLogMessagePort
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="server">结构体</param>
        /// <returns>实体</returns>
        public static unsafe ServerInfor StructToEntity(NVR_SERVER server)
        {
            // Text fields are read with 128, 256 or 64 bytes per field. UniqueId and OldMid become
            // ServerIdInDomain and ServerId. Only an OnlineFlag of exactly 1 counts as online.
            return new ServerInfor
            {
                DomainName = ConvertDataTypeUtil.PointToString(server.DomainName, 128),
                ServerName = ConvertDataTypeUtil.PointToString(server.NvrName, 128),
                Vendor = ConvertDataTypeUtil.PointToString(server.Vendor, 256),
                ServerIp = ConvertDataTypeUtil.PointToString(server.ServerIp, 64),
                ServerIdInDomain = ConvertDataTypeUtil.PointToString(server.UniqueId, 128),
                ServerId = ConvertDataTypeUtil.PointToString(server.OldMid, 64),
                GroupIp = ConvertDataTypeUtil.PointToString(server.GroupIp, 64),
                DomainIp = ConvertDataTypeUtil.PointToString(server.DomainIp, 64),
                BroadcastPort = server.BroadcastPort,
                MessagePort = server.MessagePort,
                DomainPort = server.DomainPort,
                Onlined = server.OnlineFlag == 1 ? true : false
            };
        }

        /// <summary>
        /// Uses the same field mapping as StructToEntity(NVR_SERVER) but fills NVRServerInfor,
        /// where OnlineFlag is kept as the raw number in State instead of being reduced to a
        /// boolean.
        /// </summary>
        public static unsafe NVRServerInfor StructToEntityNVRServerInfor(NVR_SERVER server)
        {
            NVRServerInfor nvrServerInfor = new NVRServerInfor();
            nvrServerInfor.DomainName = ConvertDataTypeUtil.PointToString(server.DomainName, 128);
            nvrServerInfor.ServerName = ConvertDataTypeUtil.PointToString(server.NvrName, 128);
            nvrServerInfor.Vendor = ConvertDataTypeUtil.PointToString(server.Vendor, 256);
            nvrServerInfor.ServerIp = ConvertDataTypeUtil.PointToString(server.ServerIp, 64);
            nvrServerInfor.ServerIdInDomain = ConvertDataTypeUtil.PointToString(server.UniqueId, 128);
            nvrServerInfor.ServerId = ConvertDataTypeUtil.PointToString(server.OldMid, 64);
            nvrServerInfor.GroupIp = ConvertDataTypeUtil.PointToString(server.GroupIp, 64);
            nvrServerInfor.DomainIp = ConvertDataTypeUtil.PointToString(server.DomainIp, 64);
            nvrServerInfor.BroadcastPort = server.BroadcastPort;
            nvrServerInfor.MessagePort = server.MessagePort;
            nvrServerInfor.DomainPort = server.DomainPort;
            nvrServerInfor.State = server.OnlineFlag;
            return nvrServerInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="client">结构体</param>
        /// <returns>实体</returns>
        public static unsafe ClientInfor StructToEntity(CLIENT client)
        {
            // bitRate is cast to int. Both the address and the name are read with 24 bytes.
            return new ClientInfor
            {
                BitRate = (int) client.bitRate,
                ConnectNum = client.conNum,
                ClientIp= ConvertDataTypeUtil.PointToString(client.addrs, 24),
                ClientName = ConvertDataTypeUtil.PointToString(client.name, 24)
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="note">结构体</param>
        /// <returns>实体</returns>
        public static unsafe NoteInfor StructToEntity(NOTE note)
        {
            // The new NoteInfor must already hold a CameraInfor, because its id and name are set
            // directly. eventType is cast to EventSearchType without a range check, so unknown
            // numbers pass through.
            var noteInfor = new NoteInfor();

            noteInfor.CameraInfor.CameraId = note.cameraId;
            noteInfor.CameraInfor.CameraName = ConvertDataTypeUtil.PointToString(note.cameraName, 32);
            noteInfor.EventTime = DateTimeUtil.ToUnixDateTime(note.eventTime);
            noteInfor.LabelId = note.labelId;
            noteInfor.NoteContent = ConvertDataTypeUtil.PointToString(note.noteContent, 256);
            noteInfor.NoteId = note.noteId;
            noteInfor.NoteTime = DateTimeUtil.ToUnixDateTime(note.noteTime);
            noteInfor.SearchType = (EventSearchType) note.eventType;
            noteInfor.NoteType = note.type;

            return noteInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="label">结构体</param>
        /// <returns>实体</returns>
        public static unsafe NoteLabelInfor StructToEntity(NOTE_LABEL_SB label)
        {
            var labelInfor = new NoteLabelInfor();

            labelInfor.LabelId = label.labelId;
            labelInfor.LabelName = ConvertDataTypeUtil.PointToString(label.labelName, 128);
            labelInfor.ReadOnly = label.flag == 0 ? false : true;

            return labelInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="timeStamp">结构体</param>
        /// <returns>实体</returns>
        public static DateTime StructToEntity(STREAM_TIMESTAMP timeStamp)
        {
            // The DateTime constructor validates every part, so a zeroed timestamp (month or day
            // 0) throws ArgumentOutOfRangeException instead of returning a value.
            return new DateTime(timeStamp.year, timeStamp.month, timeStamp.day, timeStamp.hour, timeStamp.minute, timeStamp.second);
        }

        /// <summary>
        /// Performs the same conversion for vpTimeStamp, whose fields are named mon, min and sec.
        /// Out-of-range parts throw in the DateTime constructor, as in the STREAM_TIMESTAMP
        /// overload.
        /// </summary>
        public static DateTime StructToEntity(vpTimeStamp timeStamp)
        {
            return new DateTime(timeStamp.year, timeStamp.mon, timeStamp.day, timeStamp.hour, timeStamp.min, timeStamp.sec);
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="server">结构体</param>
        /// <returns>实体</returns>
        public static unsafe VIInfor StructToEntity(VI_SERVER_SB server)
        {
            // Reads the address text with 64 bytes, the span EntityToStruct4Domain(VIInfor)
            // writes.
            return new VIInfor
            {
                ServerIp = ConvertDataTypeUtil.PointToString(server.ip, 64),
                Port = server.port
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="server">结构体</param>
        /// <returns>实体</returns>
        public static VIInfor StructToEntity(VI_SERVER server)
        {
            // The uint address is cast to int before IntToIp. Addresses with the top bit set
            // become negative ints, but the unchecked cast keeps the bit pattern.
            return new VIInfor
            {
                ServerIp = ConvertDataTypeUtil.IntToIp((int) server.ServerIp),
                Port = server.Port
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="list">结构体</param>
        /// <returns>实体</returns>
        public static IPListInfor StructToEntity(IPLIST list)
        {
            // type is a byte, so ListType is always between 0 and 255.
            return new IPListInfor
            {
                ListType = (int) list.type,
                RangeBegin = ConvertDataTypeUtil.IPToString(list.begin),
                RangeEnd = ConvertDataTypeUtil.IPToString(list.end)
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="account">结构体</param>
        /// <returns>实体</returns>
        public static unsafe AccountInfor StructToEntity(DOMAIN_ACCOUNT account)
        {
            var accountInfor = new AccountInfor();
            // User name and password are read with PointToStringNotTrim, while group and
            // description use PointToString, each with the same length the entity-to-struct method
            // writes.
            accountInfor.UserName = ConvertDataTypeUtil.PointToStringNotTrim(account.userName, 40);
            accountInfor.Password = ConvertDataTypeUtil.PointToStringNotTrim(account.password, 40);
            accountInfor.Group = ConvertDataTypeUtil.PointToString(account.group, 40);
            accountInfor.Permissions = account.permissions;
            accountInfor.LastLogin = account.lastlogin;
            accountInfor.Description = ConvertDataTypeUtil.PointToString(account.description, 800);
            accountInfor.Onlined = account.onlined !=0 ? false : true;
            accountInfor.CreateTime = account.createTime;
            // Only isEnable 1 gives "Enable"; every other value, including 2, gives "Disable".
            accountInfor.Status = account.isEnable == 1 ? "Enable" : "Disable";

            return accountInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="online">结构体</param>
        /// <returns>实体</returns>
        public static unsafe OnlineAccountInfor StructToEntity(ONLINE_SB online)
        {
            // Ip uses the PointToString overload without a length. The other three fields pass 40
            // or 32.
            return new OnlineAccountInfor
            {
                UserName = ConvertDataTypeUtil.PointToString(online.name, 40),
                Group = ConvertDataTypeUtil.PointToString(online.group, 40),
                LoginTime = ConvertDataTypeUtil.PointToString(online.loginTime, 32),
                Ip = ConvertDataTypeUtil.PointToString(online.ip),
                Port = online.port
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="network">结构体</param>
        /// <returns>实体</returns>
        public static NetworkInfor StructToEntity(NVR_NETWORK network)
        {
            var networkInfor = new NetworkInfor();
            try
            {
                // DHCP and type are always copied. ip, mask and gate are filled only when DHCP is
                // 0; otherwise they keep what NetworkInfor's constructor set. DNS is not read
                // back. Any exception is caught, and the partly filled entity is returned.
                networkInfor.DHCP = network.dhcp;
                networkInfor.Type = network.type;

                if (networkInfor.DHCP == 0)
                {
                    networkInfor.IP = ConvertDataTypeUtil.IntToBytes(network.ip);
                    networkInfor.Mask = ConvertDataTypeUtil.IntToBytes(network.mask);
                    networkInfor.Gate = ConvertDataTypeUtil.IntToBytes(network.gate);
                }
            }
            catch (Exception)
            {
            }


            return networkInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="reboot">结构体</param>
        /// <returns>实体</returns>
        public static RebootInfor StructToEntity(REBOOT_NVR reboot)
        {
            return new RebootInfor
            {
                Enabled = reboot.isEnable == 1 ? true : false,
                DayType = (WeeklyType) reboot.dayType,
                Hour = reboot.hour
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="image">结构体</param>
        /// <returns>实体</returns>
        public static unsafe ImageInfor StructToEntity(CAMERA_IMAGE image)
        {
            // The constructor takes brightness, saturation, contrast, hue and sharpness in that
            // order, which differs from the order the struct fields are declared in here. Keep the
            // argument order when editing.
            var imageInfor = new ImageInfor(image.Brightness
                                            , image.Saturation
                                            , image.Contrast
                                            , image.Hue
                                            , image.Sharpness);

            // Each option list is read as 32 bytes of text and passed to GenerateList in the same
            // brightness, saturation, contrast, hue, sharpness order as the constructor.
            string brightnessList = ConvertDataTypeUtil.PointToString(image.Brightnesslist, 32);
            string saturationList = ConvertDataTypeUtil.PointToString(image.Saturationlist, 32);
            string contrastList = ConvertDataTypeUtil.PointToString(image.Contrastlist, 32);
            string hueList = ConvertDataTypeUtil.PointToString(image.Huelist, 32);
            string sharpnessList = ConvertDataTypeUtil.PointToString(image.Sharpnesslist, 32);

            imageInfor.GenerateList(brightnessList, saturationList, contrastList, hueList, sharpnessList);

            return imageInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="property">结构体</param>
        /// <returns>实体</returns>
        public static unsafe VideoPropertyInfor StructToEntity(CAMERA_VIDEO_PROPERTY property)
        {
            // Each flag counts as set only when it is exactly 1; any other value is false.
            bool enabled = (property.Enabled == 1);
            bool qalityEnabled = (property.QualityEnabled == 1);
            bool bitrateEnabled = (property.BitrateEnabled == 1);

            int resolutionCount = property.ResolutionCount;
            string resolutionList = ConvertDataTypeUtil.PointToString(property.ResolutionList, 512);

            var fpsLists = new string[resolutionCount];
            var qualityLists = new string[resolutionCount];
            var bitrateLists = new string[resolutionCount];

            // The option lists are laid out per resolution: entry i starts i*32 bytes into the fps
            // list, i*64 into the quality list and i*128 into the bitrate list. For resolution 2
            // these are bytes 64, 128 and 256. Quality and bitrate entries stay null when their
            // flag is off.
            for (int i = 0; i < resolutionCount; i++)
            {
                fpsLists[i] = ConvertDataTypeUtil.PointToString(property.FpsList + i*32, 32);

                if (qalityEnabled)
                    qualityLists[i] = ConvertDataTypeUtil.PointToString(property.QualityList + i*64, 64);

                if (bitrateEnabled)
                    bitrateLists[i] = ConvertDataTypeUtil.PointToString(property.BitrateList + i*128, 128);
            }

            var videoInfor = new VideoPropertyInfor(enabled, qalityEnabled, bitrateEnabled);

            // Lists are generated only when the property is enabled and at least one resolution
            // exists. Otherwise the entity carries only the three flags.
            if (enabled)
            {
                if (resolutionCount != 0)
                    videoInfor.GenerateList(
                        resolutionList
                        , fpsLists
                        , qualityLists
                        , bitrateLists
                        );
            }

            return videoInfor;
        }

        /// <summary>
        /// 结构体->实体
        /// </summary>
        /// <param name="property">结构体</param>
        /// <returns>实体</returns>
        public static unsafe VideoPropertyInfor StructToEntity(CAMERA_VIDEO_PROPERTY_FORSANXING property)
        {
            // Works like the CAMERA_VIDEO_PROPERTY overload, but each per-resolution slot is three
            // times larger: fps entries are 96 bytes apart, quality 192 and bitrate 384, so
            // resolution 1 reads fps from byte 96. GenerateList is called whenever Enabled is 1,
            // even with zero resolutions.
            bool enabled = (property.Enabled == 1);
            bool qalityEnabled = (property.QualityEnabled == 1);
            bool bitrateEnabled = (property.BitrateEnabled == 1);

            int resolutionCount = property.ResolutionCount;
            string resolutionList = ConvertDataTypeUtil.PointToString(property.ResolutionList, 512);

            var fpsLists = new string[resolutionCount];
            var qualityLists = new string[resolutionCount];
            var bitrateLists = new string[resolutionCount];

            for (int i = 0; i < resolutionCount; i++)
            {
                fpsLists[i] = ConvertDataTypeUtil.PointToString(property.FpsList + i * 32 * 3, 32 * 3);

                if (qalityEnabled)
                    qualityLists[i] = ConvertDataTypeUtil.PointToString(property.QualityList + i * 64 * 3, 64 * 3);

                if (bitrateEnabled)
                    bitrateLists[i] = ConvertDataTypeUtil.PointToString(property.BitrateList + i * 128 * 3, 128 * 3);
            }

            var videoInfor = new VideoPropertyInfor(enabled, qalityEnabled, bitrateEnabled);

            if (enabled)
            {
                videoInfor.GenerateList(
                    resolutionList
                    , fpsLists
                    , qualityLists
                    , bitrateLists
                    );
            }

            return videoInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="video">结构体</param>
        /// <returns>实体</returns>
        public static unsafe VideoInfor StructToEntity(CAMERA_VIDEO_ForSanXing video)
        {
            int decodeType = video.DecodeType;
            // Resolution is read with 32 bytes, fps with 4, and quality and bitrate with 16.
            string resolution = ConvertDataTypeUtil.PointToString(video.Resolution, 32);
            string fps = ConvertDataTypeUtil.PointToString(video.Fps, 4);
            int qualityFlag = video.QualityFlag;
            string quality = ConvertDataTypeUtil.PointToString(video.Quality, 16);
            string bitrate = ConvertDataTypeUtil.PointToString(video.Bitrate, 16);

            // The three codec sub-structs are each converted by StructToEntity(Video_Codec_Infor)
            // and attached to the entity.
            return new VideoInfor(decodeType, resolution, fps, qualityFlag, quality, bitrate)
            {
                MPEG4 = StructToEntity(video.MPEG4),
                MJPEG = StructToEntity(video.MJPEG),
                H264 = StructToEntity(video.H264)
       
            };
        }

   
        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="osd">结构体</param>
        /// <returns>实体</returns>
        public static unsafe OSDInfor StructToEntity(CAMERA_OSD osd)
        {
            // Any Enabled value above 0 counts as on. The four flags are cast back to
            // ControlStatusType without a range check, so unknown numbers pass through.
            return new OSDInfor
            {
                Enabled = osd.Enabled <= 0 ? false : true,
                IsShowDate = (ControlStatusType) osd.DateShowFlag,
                IsShowText = (ControlStatusType) osd.TextShowFlag,
                IsShowTime = (ControlStatusType) osd.TimeShowFlag,
                IsTranslucent = (ControlStatusType) osd.TranslucentFlag,
                TextOverVideo = ConvertDataTypeUtil.PointToString(osd.Text, 64)
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="ptz">结构体</param>
        /// <returns>实体</returns>
        public static unsafe PTZInfor StructToEntity(CAMERA_PTZ ptz)
        {
            var ptzInfor = new PTZInfor();
            ptzInfor.AutoSpeed = ptz.AutoSpeed;
            ptzInfor.Cap = ptz.Cap;
            ptzInfor.FocusSpeed = ptz.FocusSpeed;
            ptzInfor.PanSpeed = ptz.PanSpeed;
            ptzInfor.PitchingSpeed = ptz.PitchingSpeed;
            ptzInfor.ZoomSpeed = ptz.ZoomSpeed;

            string autoSpeedList = ConvertDataTypeUtil.PointToString(ptz.AutoSpeedList, 32);
            string focusSpeedList = ConvertDataTypeUtil.PointToString(ptz.FocusSpeedList, 32);
            string panSpeedList = ConvertDataTypeUtil.PointToString(ptz.PanSpeedList, 32);
            string pitchingSpeedList = ConvertDataTypeUtil.PointToString(ptz.PitchingSpeedList, 32);
            string zoomSpeedList = ConvertDataTypeUtil.PointToString(ptz.ZoomSpeedList, 32);

            // GenerateList takes the lists in pan, pitching, zoom, focus, auto order, which
            // differs from the order they are read above.
            ptzInfor.GenerateList(
                panSpeedList
                , pitchingSpeedList
                , zoomSpeedList
                , focusSpeedList
                , autoSpeedList
                );

            return ptzInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="clockAlarm">结构体</param>
        /// <returns>实体</returns>
        public static ClockAlarmInfor StructToEntity(CLOCK_ALARM clockAlarm)
        {
            return new ClockAlarmInfor {Hour = clockAlarm.Hour, Minute = clockAlarm.Minute};
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="popup">结构体</param>
        /// <returns>实体</returns>
        public static unsafe RuleActionPopupInfor StructToEntity(RULE_ACTION_POPUP popup)
        {
            // Only the prompt is restored; All and Num keep the entity's defaults.
            return new RuleActionPopupInfor {Prompt = ConvertDataTypeUtil.PointToString(popup.Prompt, 256)};
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="ptz">结构体</param>
        /// <returns>实体</returns>
        public static RuleActionPTZInfor StructToEntity(RULE_ACTION_PTZ ptz)
        {
            // ExistFlag counts as true for any value above 0.
            return new RuleActionPTZInfor
            {
                CameraId = ptz.CameraId,
                Duration = ptz.Duration,
                Existed = ptz.ExistFlag <= 0 ? false : true,
                MoveToIndex = ptz.MoveToIndex,
                ReturnToIndex = ptz.ReturnToIndex
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="recording">结构体</param>
        /// <returns>实体</returns>
        public static unsafe RuleActionRecordingInfor StructToEntity(RULE_ACTION_RECORDING recording)
        {
            var recordingInfor = new RuleActionRecordingInfor();

            // Scans all 64 slots in ascending order and adds the index of each slot holding
            // exactly 1. A slot with another non-zero value does not count as selected.
            for (int id = 0; id < 64; id++)
            {
                if (recording.CameraList[id] == 1)
                    recordingInfor.CameraIds.Add(id);
            }

            return recordingInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="warningSound">结构体</param>
        /// <returns>实体</returns>
        public static RuleActionWarningSoundInfor StructToEntity(RULE_ACTION_WARNING_SOUND warningSound)
        {
            // Only Index is read back; All and Num keep the entity's defaults.
            return new RuleActionWarningSoundInfor {Index = warningSound.Index};
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="vci">结构体</param>
        /// <returns>实体</returns>
        public static VideoCodecInfor StructToEntity(Video_Codec_Infor vci)
        {
            return new VideoCodecInfor
                       {
                           Bitrate = vci.bitrate,
                           GovLength = vci.govLength,
                           CodecType = vci.CodecType,
                           Height = vci.height,
                           RateControlType = vci.rateControlType,
                           Fps = vci.fps,
                           Width = vci.width,
                           QValue = vci.qValue
                       };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="dsi">结构体</param>
        /// <returns>实体</returns>
        public static unsafe DomainServerForWebStream StructToEntity(Domain_Server_Infor dsi)
        {
            return new DomainServerForWebStream
                       {
                           DomainServer = ConvertDataTypeUtil.PointToString(dsi.DomainServer, 24)
                           ,
                           DomainPort = ConvertDataTypeUtil.PointToString(dsi.DomainPort, 16)
                           ,
                           AllowAccessWeb = ConvertDataTypeUtil.PointToString(dsi.AllowAccessWeb, 18)
                       };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="relayOutput">结构体</param>
        /// <returns>实体</returns>
        public static RuleActionRelayOutputInfor StructToEntity(RULE_ACTION_RELAY_OUTPUT relayOutput)
        {
            // Enabled comes from Status alone, and only an exact 1 counts. ReturnStatus and Count
            // are not read back.
            return new RuleActionRelayOutputInfor
                       {
                           CameraId = relayOutput.CameraId,
                           Duration = relayOutput.Duration,
                           Enabled = relayOutput.Status == 1 ? true : false,
                           Port = relayOutput.Port
                       };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="camera">结构体</param>
        /// <returns>实体</returns>
        public static unsafe CameraInfor StructToEntity(CAMERA camera)
        {
            // Text fields are read with the same lengths EntityToStruct(CameraInfor) writes.
            // Enabled is true only when the stored value is 0.
            var cameraInfor = new CameraInfor
            {
                CameraId = camera.CameraId,
                CameraIp = ConvertDataTypeUtil.IPToString(camera.CameraIp),
                CameraName = ConvertDataTypeUtil.PointToString(camera.CameraName, 64),
                CameraUsedType = camera.CameraUsedType,
                Description = ConvertDataTypeUtil.PointToString(camera.Description, 128),
                Enabled = camera.Enabled == 0 ? true : false,
                HttpPort = camera.HttpPort,
                IconId = camera.IconId,
                InitFlag = camera.Initied
            };
            
            // The six MAC bytes are rebuilt as 12 uppercase hex digits with no separators, each
            // byte left-padded to two digits: 0x0A becomes "0A" and 0xFF becomes "FF". If one byte
            // fails, the error is logged and that byte is left out, so the text comes out shorter
            // than 12 characters.
            string temp = "";
            for (int i = 0; i < 6; i++)
            {
                try
                {
                    byte a = camera.MacAddress[i];
                    string a2 = Convert.ToString(a, 16);
                    a2 = a2.ToUpper();
                    a2 = a2.PadLeft(2, '0');
                    temp += a2;
                }
                catch (Exception ex)
                {
                    Outputer.WriteLog("[Jane.Roe@ConvertUtil]", ex);
                }
            }
            cameraInfor.MacAddr = temp;
            cameraInfor.Model = ConvertDataTypeUtil.PointToString(camera.Model, 20);
            cameraInfor.Password = ConvertDataTypeUtil.PointToString(camera.Password, 20);
            cameraInfor.StreamPort = camera.StreamPort;
            cameraInfor.UserName = ConvertDataTypeUtil.PointToString(camera.UserName, 20);
            cameraInfor.Vendor = ConvertDataTypeUtil.PointToString(camera.Vendor, 20);
            cameraInfor.DvrveId = (int)camera.DvrveId;
            cameraInfor.DvrveCard = camera.DvrveCard;
            // When the vendor, uppercased with the en-US culture, equals either of two fixed
            // vendor names, InitFlag is set to 2, overriding the Initied value copied above. Any
            // other vendor keeps Initied.
            if (cameraInfor.Vendor.ToUpper(new System.Globalization.CultureInfo("en-US", true)) == "IPCAM" || cameraInfor.Vendor.ToUpper(new System.Globalization.CultureInfo("en-US", true)) == "VELTARIO")
            {
                cameraInfor.InitFlag = 2;
            }
            return cameraInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="camera">结构体</param>
        /// <returns>实体</returns>
        public static unsafe IODeviceInfor StructToEntity1(CAMERA camera)
        {
            // Uses the same mapping and MAC rebuilding as StructToEntity(CAMERA), but fills
            // IODeviceInfor and has no vendor-based InitFlag override.
            var cameraInfor = new IODeviceInfor();
            cameraInfor.CameraId = camera.CameraId;
            cameraInfor.CameraIp = ConvertDataTypeUtil.IPToString(camera.CameraIp);
            cameraInfor.CameraName = ConvertDataTypeUtil.PointToString(camera.CameraName, 64);
            cameraInfor.CameraUsedType = camera.CameraUsedType;
            cameraInfor.Description = ConvertDataTypeUtil.PointToString(camera.Description, 128);
            cameraInfor.Enabled = camera.Enabled == 0 ? true : false;
            cameraInfor.HttpPort = camera.HttpPort;
            cameraInfor.IconId = camera.IconId;
            cameraInfor.InitFlag = camera.Initied;
            string temp = "";
            for (int i = 0; i < 6; i++)
            {
                try
                {
                    byte a = camera.MacAddress[i];
                    string a2 = Convert.ToString(a, 16);
                    a2 = a2.ToUpper();
                    a2 = a2.PadLeft(2, '0');
                    temp += a2;
                }
                catch (Exception ex)
                {
                    Outputer.WriteLog("[Jane.Roe@ConvertUtil]", ex);
                }
            }
            cameraInfor.MacAddr = temp;
            cameraInfor.Model = ConvertDataTypeUtil.PointToString(camera.Model, 20);
            cameraInfor.Password = ConvertDataTypeUtil.PointToString(camera.Password, 20);
            cameraInfor.StreamPort = camera.StreamPort;
            cameraInfor.UserName = ConvertDataTypeUtil.PointToString(camera.UserName, 20);
            cameraInfor.Vendor = ConvertDataTypeUtil.PointToString(camera.Vendor, 20);
            cameraInfor.DvrveId = (int)camera.DvrveId;
            cameraInfor.DvrveCard = camera.DvrveCard;

            return cameraInfor;
        }
        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="network">结构体</param>
        /// <returns>实体</returns>
        public static CameraNetworkInfor StructToEntity(CAMERA_NETWORK network)
        {
            // IsFixed 0 means fixed, mirroring the inverted flag written by
            // EntityToStruct(CameraNetworkInfor).
            var networkInfor = new CameraNetworkInfor();
            networkInfor.DNS = ConvertDataTypeUtil.IPToString(network.Dns);
            networkInfor.Fixed = network.IsFixed == 0 ? true : false;
            networkInfor.Gateway = ConvertDataTypeUtil.IPToString(network.Gateway);
            networkInfor.IP = ConvertDataTypeUtil.IPToString(network.CameraIp);
            networkInfor.Mask = ConvertDataTypeUtil.IPToString(network.Mask);

            return networkInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="preset">结构体</param>
        /// <returns>实体</returns>
        public static unsafe PresetInfor StructToEntity(CAMERA_PRESET preset)
        {
            return new PresetInfor {Index = preset.Index, PresetName = ConvertDataTypeUtil.PointToString(preset.PresetName, 64)};
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="point">结构体</param>
        /// <returns>实体</returns>
        public static Point StructToEntity(POINT point)
        {
            return new Point {X = point.X, Y = point.Y};
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="mask">结构体</param>
        /// <returns>实体</returns>
        public static unsafe MaskInfor StructToEntity(CAMERA_MASK mask)
        {
            var maskInfor = new MaskInfor();

            // Rebuilds one Point from each pair at 2*i and 2*i+1, for Count pairs. A Count of 0 or
            // less gives an empty list.
            for (int i = 0; i < mask.Count; i++)
            {
                var point = new Point();
                point.X = mask.Points[2*i];
                point.Y = mask.Points[2*i + 1];
                maskInfor.Points.Add(point);
            }

            return maskInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="motion">结构体</param>
        /// <returns>实体</returns>
        public static unsafe MotionInfor StructToEntity(CAMERA_MOTION motion)
        {
            // Only an Enabled value of exactly 1 counts as enabled. The window name is read with
            // 256 bytes.
            return new MotionInfor
            {
                Enabled = motion.Enabled == 1 ? true : false,
                Height = motion.Height,
                Percentage = motion.Percent,
                Sensitivity = motion.Sensitivity,
                Width = motion.Width,
                X = motion.X,
                Y = motion.Y,
                WindowName = ConvertDataTypeUtil.PointToString(motion.WindowName, 256)
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="sms">结构体</param>
        /// <returns>实体</returns>
        public static unsafe SMSInfor StructToEntity(SMS sms)
        {
            // The telephone list is read with 1024 bytes and the message content with 120.
            return new SMSInfor
            {
                GAP = sms.GAP,
                PIN = sms.PIN,
                TelephoneList = ConvertDataTypeUtil.PointToString(sms.TelephoneList, 1024),
                MessageContent = ConvertDataTypeUtil.PointToString(sms.MessageContent, 120)
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="dio">结构体</param>
        /// <returns>实体</returns>
        public static unsafe DIOInfor StructToEntity(DIO dio)
        {
            var dioInfor = new DIOInfor();

            // Name is read with 64 bytes, status with 32 and the list with 128. The list text is
            // passed to InitializeDioStatusList instead of being stored directly.
            dioInfor.DioName = ConvertDataTypeUtil.PointToString(dio.Name, 64);
            dioInfor.DioPort = dio.DioPort;
            dioInfor.DioStatus = ConvertDataTypeUtil.PointToString(dio.Status, 32);
            dioInfor.DioType = dio.DioType;
            dioInfor.InitializeDioStatusList(ConvertDataTypeUtil.PointToString(dio.List, 128));

            return dioInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="license">结构体</param>
        /// <returns>实体</returns>
        public static unsafe LicenseInfor StructToEntity(Out_License license)
        {
            return new LicenseInfor
            {
                Lisid = license.lisid,
                Isdel = license.isdel,
                Uselischar = ConvertDataTypeUtil.PointToString(license.uselischar, 512),
                Uselisch = ConvertDataTypeUtil.PointToString(license.uselisch, 8),
                Useservertype = ConvertDataTypeUtil.PointToString(license.useservertype, 16),
                Usestart = ConvertDataTypeUtil.PointToString(license.usestart, 16),
                Useext = ConvertDataTypeUtil.PointToString(license.useext, 128),
                Useend = ConvertDataTypeUtil.PointToString(license.useend, 16)
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="camera">结构体</param>
        /// <returns>实体</returns>
        public static unsafe CameraInfor StructToEntity(CAMERA_INFOR camera)
        {
            var cameraInfor = new CameraInfor();

            // Reads only names, credentials, ports, usage type and flags. Id, address and MAC are
            // not read, so they keep CameraInfor's defaults. Enabled is true only for 0, as for
            // CAMERA.
            cameraInfor.CameraName = ConvertDataTypeUtil.PointToString(camera.CameraName, 64);
            cameraInfor.Description = ConvertDataTypeUtil.PointToString(camera.Description, 128);
            cameraInfor.Vendor = ConvertDataTypeUtil.PointToString(camera.Vendor, 20);
            cameraInfor.Model = ConvertDataTypeUtil.PointToString(camera.Model, 20);
            cameraInfor.UserName = ConvertDataTypeUtil.PointToString(camera.UserName, 20);
            cameraInfor.Password = ConvertDataTypeUtil.PointToString(camera.Password, 20);
            cameraInfor.HttpPort = camera.HttpPort;
            cameraInfor.IconId = camera.IconId;
            cameraInfor.StreamPort = camera.StreamPort;
            cameraInfor.CameraUsedType = camera.CameraUsedType;
            cameraInfor.Enabled = camera.Enabled == 0 ? true : false;

            return cameraInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="log">结构体</param>
        /// <returns>实体</returns>
        public static unsafe LogInfor StructToEntity(LOG log)
        {
            // Module and user names are read with 21 bytes and the content with 101. Level, time,
            // type and camera id are copied unchanged.
            return new LogInfor
            {
                LogLevel = log.Level,
                LogTime = log.Time,
                LogType = log.Type,
                ModuleName = ConvertDataTypeUtil.PointToString(log.ModuleName, 21),
                UserName = ConvertDataTypeUtil.PointToString(log.UserName, 21),
                CameraId = log.CameraId,
                Content = ConvertDataTypeUtil.PointToString(log.Content, 101)
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="daily">结构体</param>
        /// <returns>实体</returns>
        public static unsafe DailyScheduleInfor StructToEntity(DAILY_SCHEDULE daily)
        {
            var dailyInfor = new DailyScheduleInfor();

            dailyInfor.CameraId = daily.CameraId;
            dailyInfor.IsGlobalSchedule = daily.GlobalFlag == 1 ? true : false;
            // The date is rebuilt from three integers, and the constructor throws if they do not
            // form a valid date, such as month 0. ScheduleType is not read back.
            dailyInfor.ScheduleDate = new DateTime(daily.Year, daily.Month, daily.Day);

            for (int i = 0; i < 24; i++)
            {
                dailyInfor.ScheduleGrids[i] = daily.ScheduleGrids[i];
            }

            return dailyInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="weekly">结构体</param>
        /// <returns>实体</returns>
        public static unsafe WeeklyScheduleInfor StructToEntity(WEEKLY_SCHEDULE weekly)
        {
            var weeklyInfor = new WeeklyScheduleInfor();

            weeklyInfor.CameraId = weekly.CameraId;
            weeklyInfor.IsGlobalSchedule = weekly.GlobalFlag == 1 ? true : false;

            // Copies 168 grid entries into the entity's grid, which must hold at least that many.
            for (int i = 0; i < 168; i++)
            {
                weeklyInfor.ScheduleGrids[i] = weekly.ScheduleGrids[i];
            }

            return weeklyInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="patrol">结构体</param>
        /// <returns>实体</returns>
        public static unsafe PatrolInfor StructToEntity(CAMERA_PATROL patrol)
        {
            var patrolInfor = new PatrolInfor();

            patrolInfor.Actived = patrol.Actived == 1 ? true : false;
            patrolInfor.DwellingTime = patrol.DwellingTime;
            patrolInfor.RunTime = patrol.RunTime;

            // Reads up to Count presets, never more than 30, each from a 68-byte record made of a
            // 4-byte index followed by a 64-byte name. For i = 2, the index comes from bytes 136
            // to 139 and the name starts at byte 140.
            for (int i = 0; i < patrol.Count && i < 30; i++)
            {
                var indexByts = new byte[sizeof (int)];

                for (int j = 0; j < 4; j++)
                {
                    indexByts[j] = patrol.PatrolList[i*68 + j];
                }

                byte* presetNameP = &patrol.PatrolList[i*68 + 4];

                string presetName = ConvertDataTypeUtil.PointToString(presetNameP, 64);

                var preset = new PresetInfor();
                // BitConverter.ToInt32 reads the four bytes in machine byte order. That matches
                // how EntityToStruct(PatrolInfor) laid down the preset's index when both run on
                // the same machine.
                preset.Index = BitConverter.ToInt32(indexByts, 0);
                preset.PresetName = presetName;
                patrolInfor.PresetList.Add(preset);
            }

            return patrolInfor;
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="popup">结构体</param>
        /// <returns>实体</returns>
        public static unsafe PopupInfor StructToEntity(POPUP popup)
        {
            var popupInfor = new PopupInfor();

            popupInfor.CameraId = popup.CameraId;
            popupInfor.Content = ConvertDataTypeUtil.PointToString(popup.Content, 256);
            popupInfor.EventType = popup.EventType;
            popupInfor.ServerId = ConvertDataTypeUtil.PointToString(popup.ServerId, 64);
            popupInfor.SubType = popup.subType;
            popupInfor.RId = popup.rid;
            // The camera name is not read from the struct. It is looked up with
            // Environments.GetCameraName using the server id and camera id set above, so those two
            // must be assigned first.
            popupInfor.CameraName = Environments.GetCameraName(popupInfor.ServerId, popupInfor.CameraId);

            // The time text is read with 15 bytes and split at fixed positions: year 0-3, month
            // 4-5, day 6-7, hour 8-9, minute 10-11, second 12-13. Text shorter than 14 characters
            // makes Substring throw, non-digits make Convert.ToInt32 throw, and impossible values
            // make the DateTime constructor throw.
            string occurTimeStr = ConvertDataTypeUtil.PointToString(popup.OccurTime, 15);

            popupInfor.OccurTime = new DateTime(
                Convert.ToInt32(occurTimeStr.Substring(0, 4)),
                Convert.ToInt32(occurTimeStr.Substring(4, 2)),
                Convert.ToInt32(occurTimeStr.Substring(6, 2)),
                Convert.ToInt32(occurTimeStr.Substring(8, 2)),
                Convert.ToInt32(occurTimeStr.Substring(10, 2)),
                Convert.ToInt32(occurTimeStr.Substring(12, 2)));

            return popupInfor;
        }

        /// <summary>
        /// Performs the same conversion as StructToEntity(POPUP) for the Monitor_Alarm struct: the
        /// same fields, the camera name looked up through Environments, and the occurrence time
        /// parsed from the same fixed 14-character positions.
        /// </summary>
        public static unsafe PopupInfor StructToEntity(Monitor_Alarm popup)
        {
            var popupInfor = new PopupInfor();

            popupInfor.CameraId = popup.CameraId;
            popupInfor.Content = ConvertDataTypeUtil.PointToString(popup.Content, 256);
            popupInfor.EventType = popup.EventType;
            popupInfor.ServerId = ConvertDataTypeUtil.PointToString(popup.ServerId, 64);
            popupInfor.SubType = popup.subType;
            popupInfor.RId = popup.rid;
            popupInfor.CameraName = Environments.GetCameraName(popupInfor.ServerId, popupInfor.CameraId);

            string occurTimeStr = ConvertDataTypeUtil.PointToString(popup.OccurTime, 15);

            popupInfor.OccurTime = new DateTime(
                Convert.ToInt32(occurTimeStr.Substring(0, 4)),
                Convert.ToInt32(occurTimeStr.Substring(4, 2)),
                Convert.ToInt32(occurTimeStr.Substring(6, 2)),
                Convert.ToInt32(occurTimeStr.Substring(8, 2)),
                Convert.ToInt32(occurTimeStr.Substring(10, 2)),
                Convert.ToInt32(occurTimeStr.Substring(12, 2)));

            return popupInfor;
        }
        /// <summary>
        /// 结构体->实体
        /// </summary>
        /// <param name="webStreamNVRInfor">结构体</param>
        /// <returns>实体</returns>
        public static unsafe WebStreamServiceNVRInfor StructToEntity(WebStream_NVR_Infor webStreamNVRInfor)
        {
            return new WebStreamServiceNVRInfor
            {
                Id = webStreamNVRInfor.id,
                Port = webStreamNVRInfor.port,
                CameraType = ConvertDataTypeUtil.PointToString(webStreamNVRInfor.type, 32),
                CameraModel = ConvertDataTypeUtil.PointToString(webStreamNVRInfor.model, 32),
                CameraName = ConvertDataTypeUtil.PointToString(webStreamNVRInfor.name, 32),
                UserName = ConvertDataTypeUtil.PointToString(webStreamNVRInfor.user, 32),
                Password = ConvertDataTypeUtil.PointToString(webStreamNVRInfor.pass, 32),
                NvrIP = ConvertDataTypeUtil.PointToString(webStreamNVRInfor.ip, 32)
            };
        }

        /// <summary>
        ///     结构体->实体
        /// </summary>
        /// <param name="captureCard">结构体</param>
        /// <returns>实体</returns>
        public static unsafe CaptureCardInfor StructToEntity(In_SetCaptureCard * captureCard)
        {
            // Dereferences the pointer it is given, so the caller must pass a non-null pointer to
            // a live In_SetCaptureCard.
            return new CaptureCardInfor { CardId = captureCard->CardId, ModeId = captureCard->ModeId };
        }

        //For NVRMessageAgent
        public static unsafe NVRCameraInfor StructToEntityForMessageAgent(CAMERA camera)
        {
            var cameraInfor = new NVRCameraInfor();
            cameraInfor.CameraId = camera.CameraId;
            cameraInfor.CameraIp = ConvertDataTypeUtil.IPToString(camera.CameraIp);
            cameraInfor.CameraName = ConvertDataTypeUtil.PointToString(camera.CameraName, 64);
            cameraInfor.CameraUsedType = camera.CameraUsedType;
            cameraInfor.Description = ConvertDataTypeUtil.PointToString(camera.Description, 128);
            cameraInfor.Enabled = camera.Enabled == 0 ? true : false;
            cameraInfor.HttpPort = camera.HttpPort;
            cameraInfor.IconId = camera.IconId;
            // Unlike StructToEntity(CAMERA), InitFlag here is a boolean that is true when Initied
            // is 0, and the MAC address is not converted.
            cameraInfor.InitFlag = camera.Initied == 0 ? true : false;
            cameraInfor.Model = ConvertDataTypeUtil.PointToString(camera.Model, 20);
            cameraInfor.Password = ConvertDataTypeUtil.PointToString(camera.Password, 20);
            cameraInfor.StreamPort = camera.StreamPort;
            cameraInfor.UserName = ConvertDataTypeUtil.PointToString(camera.UserName, 20);
            cameraInfor.Vendor = ConvertDataTypeUtil.PointToString(camera.Vendor, 20);
            cameraInfor.DvrveId = (int)camera.DvrveId;
            cameraInfor.DvrveCard = camera.DvrveCard;

            return cameraInfor;
        }

        //For NVRMessageAgent
        public static unsafe CameraPatrolInfor StructToEntityForMessageAgent(CAMERA_PATROL patrol)
        {
            // Uses the same 68-byte record parsing as StructToEntity(CAMERA_PATROL), including the
            // limit of 30, but produces CameraPresetInfor items inside a CameraPatrolInfor.
            var cameraPatrolInfor = new CameraPatrolInfor();

            cameraPatrolInfor.Actived = patrol.Actived == 1 ? true : false;
            cameraPatrolInfor.DwellingTime = patrol.DwellingTime;
            cameraPatrolInfor.RunTime = patrol.RunTime;

            for (int i = 0; i < patrol.Count && i < 30; i++)
            {
                var indexByts = new byte[sizeof (int)];

                for (int j = 0; j < 4; j++)
                {
                    indexByts[j] = patrol.PatrolList[i * 68 + j];
                }

                byte* presetNameP = &patrol.PatrolList[i * 68 + 4];

                string presetName = ConvertDataTypeUtil.PointToString(presetNameP, 64);

                var preset = new CameraPresetInfor();
                preset.Index = BitConverter.ToInt32(indexByts, 0);
                preset.PresetName = presetName;
                cameraPatrolInfor.PresetList.Add(preset);
            }

            return cameraPatrolInfor;
        }

        //For NVRMessageAgent
        public static unsafe CameraPresetInfor StructToEntityForMessageAgent(CAMERA_PRESET preset)
        {
            return new CameraPresetInfor
            {
                Index = preset.Index,
                PresetName = ConvertDataTypeUtil.PointToString(preset.PresetName, 64)
            };
        }

        //For NVRMessageAgent
        public static unsafe P2PMapInfor StructToEntity(P2P_MAP p2pMap)
        {
            return new P2PMapInfor
                   {
                       Type       = ConvertDataTypeUtil.PointToString(p2pMap.type,   40),
                       Key        = ConvertDataTypeUtil.PointToString(p2pMap.key,    40),
                       Value      = ConvertDataTypeUtil.PointToString(p2pMap.value,  40)
                   };
        }

        public static unsafe ClientVideoStationMessageInfor StructToEntity(Client_Video_Station_Message structs)
        {
            return new ClientVideoStationMessageInfor
            {
                Command = ConvertDataTypeUtil.PointToString(structs.Command, 64),
                Content = ConvertDataTypeUtil.PointToString(structs.Content, 2048)
            };
        }

        #region NVR Net

        /// <summary>
        /// 结构体->实体
        /// </summary>
        /// <param name="netInfor">结构体</param>
        /// <returns>实体</returns>
        public static NvrnetconSpeedInfor StructToEntity(NvrNetInfor netInfor)
        {
            unsafe
            {
                // Reads the two name fields with 128 bytes each and copies the speed value
                // unchanged.
                return new NvrnetconSpeedInfor
                {
                    NvrnetName1 = ConvertDataTypeUtil.PointToString(netInfor.nvrnetname1, 128),
                    NvrnetName2 = ConvertDataTypeUtil.PointToString(netInfor.nvrnetname2, 128),
                    NvrnetSpeed = netInfor.nvrnetspeed
                };
            }
            
        }

        /// <summary>
        /// 结构体->实体
        /// </summary>
        /// <param name="netinfor">结构体</param>
        /// <returns>实体</returns>
        public static NvrNetConnetionInfor StructToEntity(NVR_NETCONNECTION netinfor)
        {
            unsafe
            {
                // The DHCP status is copied as a number. The MAC is read with 256 bytes, the state
                // with 8, the description with 512 and the other text fields with 128.
                return new NvrNetConnetionInfor
                {
                    NvrNetDescription = ConvertDataTypeUtil.PointToString(netinfor.nvrnetdescription, 512),
                    NvrNetDns1 = ConvertDataTypeUtil.PointToString(netinfor.nvrnetdns1, 128),
                    NvrNetDns2 = ConvertDataTypeUtil.PointToString(netinfor.nvrnetdns2, 128),
                    NvrNetGate = ConvertDataTypeUtil.PointToString(netinfor.nvrnetgate, 128),
                    NvrNetIP = ConvertDataTypeUtil.PointToString(netinfor.nvrnetip, 128),
                    NvrNetMacAddress =  ConvertDataTypeUtil.PointToString(netinfor.nvrnetmacaddress, 256),
                    NvrNetMask = ConvertDataTypeUtil.PointToString(netinfor.nvrnetmask, 128),
                    NvrNetName1 = ConvertDataTypeUtil.PointToString(netinfor.nvrnetname1, 128),
                    NvrNetName2 = ConvertDataTypeUtil.PointToString(netinfor.nvrnetname2, 128),
                    NvrNetState = ConvertDataTypeUtil.PointToString(netinfor.nvrnetstate, 8),
                    NvrDHCPStatus = netinfor.nvrdhcpstatus

                };
            }
            
        }
        #endregion

        #endregion

        #region StreamInfo

        /// <summary>
        /// 实体->结构体
        /// </summary>
        /// <param name="cameraInfor">实体</param>
        /// <returns>结构体</returns>
        public static unsafe StreamSetting EntityToStructForStreamSetting(CameraInfor cameraInfor)
        {
            var setting = new StreamSetting();
            int cameraId =cameraInfor.CameraId;
            string sStreamId1 = "";
            string sStreamId2 = "";
            // Only the first two entries of StreamURLList are used, as stream 1 and stream 2, and
            // any further entries are ignored. A null or empty list, or a list with one entry,
            // leaves the missing streams as empty strings.
            List<string> TempsteamurlList = cameraInfor.StreamURLList;
            if (TempsteamurlList != null && TempsteamurlList.Count > 0)
            {
                if (TempsteamurlList.Count > 0)
                {
                    sStreamId1 = TempsteamurlList[0];
                }
                if (TempsteamurlList.Count > 1)
                {
                    sStreamId2 = TempsteamurlList[1];
                }
            }
            byte[] sStreamIdBytes1 = ConvertDataTypeUtil.StringToBytes(sStreamId1);
            byte[] sStreamIdBytes2 = ConvertDataTypeUtil.StringToBytes(sStreamId2);


            setting.cameraId = cameraId;
            // Each stream text is cut at 256 bytes, the length StructToEntityForStreamSetting
            // reads back.
            for (int i = 0; i < Math.Min(sStreamIdBytes1.Length, 256); i++)
            {
                setting.sStreamId1[i] = sStreamIdBytes1[i];
            }

            for (int i = 0; i < Math.Min(sStreamIdBytes2.Length, 256); i++)
            {
                setting.sStreamId2[i] = sStreamIdBytes2[i];
            }

            return setting;
        }

        /// <summary>
        /// 结构体->实体
        /// </summary>
        /// <param name="streamSetting">结构体</param>
        /// <returns>实体</returns>
        public static unsafe CameraInfor StructToEntityForStreamSetting(StreamSetting streamSetting)
        {
            var cameraInfor = new CameraInfor();

            // Both streams are read with 256 bytes each.
            string stream1 = ConvertDataTypeUtil.PointToString(streamSetting.sStreamId1, 256);
            string stream2 = ConvertDataTypeUtil.PointToString(streamSetting.sStreamId2, 256);


            // Always adds exactly two entries, even when a stream text is empty, so a camera sent
            // with one URL comes back with two. The other CameraInfor fields keep their defaults.
            cameraInfor.StreamURLList.Add(stream1);
            cameraInfor.StreamURLList.Add(stream2);

            return cameraInfor;

        }

        #endregion

    }




}
