/*
 * Wraps the native stream_control.dll API so managed callers can read and write web stream
 * settings: the NVR server list, record paths, video codec, client limit, server IP, IIS status
 * and port, domain server and stream port. Methods that move structs convert between a managed
 * entity and a native struct through ConvertUtil, then pass a pointer to native code. Struct data
 * either goes through a pinned byte array or is passed as the address of a stack local. Most
 * methods log the native integer result through Outputer. Result checks differ: some treat 1 as
 * success, some treat 0 as failure, and the rest only log or return the code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using Veltario.NVR.CoreType.Structs;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CommonLibrary.Utility;

namespace Veltario.NVR.Common.Utility
{
    public static class WebStreamServiceUtil
    {
        /// <summary>
        /// Each import returns an int status code. Any pointer argument must point to memory that
        /// stays fixed for the call, either a pinned array or a stack local.
        /// </summary>
        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_GetNVRServerList(Byte* nvrs,ref int num);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_SetNVRServerList(Byte* nvrs, int num);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_ModifyNVRServer(Byte* nvrs);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_AddNVRServer(Byte* nvrs);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_DeleteNVRServer(Byte* nvrs);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_GetRecordPath(Byte* recordPath, ref int num);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_SetRecordPath(Byte* recordPath, int num);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_GetVideoCodec(Byte* pCodec);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_SetVideoCodec(Byte* pCodec);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_GetMaxClientEnable(int* maxConnection);

        [DllImport("stream_control.dll")]
        static extern int STREAM_CONTROL_SetMaxClientEnable(int maxConnection);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_StreamingServerInit(int port, Byte* ip);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_GetIISStatus(int* status);

        [DllImport("stream_control.dll")]
        static extern int STREAM_CONTROL_SetIISStatus(int status);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_GetIISPort(int* status);

        [DllImport("stream_control.dll")]
        static extern int STREAM_CONTROL_SetIISPort(int status);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_GetDomainServer(Domain_Server_Infor* dsi);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_SetDomainServer(Domain_Server_Infor* dsi);

        [DllImport("stream_control.dll")]
        static extern unsafe int STREAM_CONTROL_GetStreamServerPort(int* port);

        [DllImport("stream_control.dll")]
        static extern int STREAM_CONTROL_SetStreamServerPort(int port);
        #region NVR Server List
        /* NVR Servers---------------------------------------------------------------*/
        /// <summary>
        /// 从WebStreamService程序中获取Nvr Servers
        /// </summary>
        public static unsafe List<WebStreamServiceNVRInfor> GetNVRsInWebStreamService()
        {
            List<WebStreamServiceNVRInfor> webStreamServiceNVRInfors = new List<WebStreamServiceNVRInfor>();
            // The buffer holds 32 structs back to back, so entry i starts at byte i *
            // sizeof(WebStream_NVR_Infor). The native call fills list_Count through ref, and it
            // starts at 0.
            Byte[] b_array = new Byte[32 * sizeof(WebStream_NVR_Infor)];//分配32个NVR取上限
            int list_Count = 0;
            // Pinning keeps the garbage collector from moving the array while native code writes
            // into it.
            fixed (Byte* pram = b_array)
            {
                try
                {
                    Outputer.WriteLine("[Tom.Hale]-Web Stream", "GetNVRsInWebStreamService start");
                    int ret = STREAM_CONTROL_GetNVRServerList(pram, ref list_Count);
                    Outputer.WriteLine("[Tom.Hale]-Web Stream", "GetNVRsInWebStreamService ret {0}", ret);
                    // Only a result of 1 is read as success. Any other value returns the empty
                    // list.
                    if (ret == 1)
                    {
                        for (int i = 0; i < list_Count; i++)
                        {
                            // Casting to WebStream_NVR_Infor* before adding i moves the pointer by
                            // whole structs rather than bytes, so i = 2 lands at offset 2 *
                            // sizeof(WebStream_NVR_Infor).
                            WebStream_NVR_Infor* pwsni = (WebStream_NVR_Infor*)pram + i;
                            WebStreamServiceNVRInfor webStreamServiceNVRInfor = ConvertUtil.StructToEntity(*pwsni);
                            Outputer.WriteLine("[Tom.Hale]-Web Stream", "GetNVRsInWebStreamService {0}", webStreamServiceNVRInfor.NvrIP);
                            // Entries whose NvrIP is empty are dropped, so the returned count can
                            // be smaller than list_Count.
                            if (webStreamServiceNVRInfor.NvrIP != string.Empty)
                                webStreamServiceNVRInfors.Add(webStreamServiceNVRInfor);
                        }
                    }
                }
                catch (Exception e)
                {
                    // The exception goes back to the caller without being logged here.
                    throw e;
                }
            }
            return webStreamServiceNVRInfors;
        }

        /// <summary>
        /// 修改webStreamService程序中NVR Servers
        /// </summary>
        public static unsafe void ModifyNVR2WebStreamService(WebStreamServiceNVRInfor webStreamServiceNVRInfor)
        {
            // The buffer is sized for exactly one struct, which is filled from the entity before
            // the call.
            Byte[] b_array = new Byte[sizeof(WebStream_NVR_Infor)];
            fixed (Byte* pram = b_array)
            {
                try
                {
                    WebStream_NVR_Infor webStreamNVRInfor = ConvertUtil.EntityToStruct(webStreamServiceNVRInfor);
                    // Copies the converted struct byte by byte into the pinned array, so native
                    // code receives an exact byte image of it.
                    for (int i = 0; i < sizeof(WebStream_NVR_Infor); i++)
                    {
                        pram[i] = ((Byte*)&webStreamNVRInfor)[i];
                    }
                    // The result is only logged, so a native failure returns normally to the
                    // caller.
                    int ret = STREAM_CONTROL_ModifyNVRServer(pram);
                    Outputer.WriteLog("MOdify NVR to Web Stream Server ret {0}", ret);
                    Outputer.WriteLine("[Tom.Hale]-Web Stream", "ModifyNVR2WebStreamService ret {0}", ret);
                }
                catch (Exception e)
                {
                    Outputer.WriteLog("[Tom.Hale]-MessageAgent", e);
                    // The exception is logged first, and the bare throw then rethrows it with its
                    // stack trace kept.
                    throw;
                }
            }
        }

        /// <summary>
        /// 增加一个NVR IP
        /// </summary>
        public static unsafe void AddOneNVR2WebStreamService(WebStreamServiceNVRInfor webStreamServiceNVRInfor)
        {
            // Uses the same single-struct byte copy as ModifyNVR2WebStreamService, but passes the
            // buffer to the add call.
            Byte[] b_array = new Byte[sizeof(WebStream_NVR_Infor)];
            fixed (Byte* pram = b_array)
            {
                try
                {
                    WebStream_NVR_Infor webStreamNVRInfor = ConvertUtil.EntityToStruct(webStreamServiceNVRInfor);
                    for (int i = 0; i < sizeof(WebStream_NVR_Infor); i++)
                    {
                        pram[i] = ((Byte*)&webStreamNVRInfor)[i];
                    }
                    // As with modify, the native result is logged and not checked.
                    int ret = STREAM_CONTROL_AddNVRServer(pram);
                    Outputer.WriteLog("Add One NVR to Web Stream Server ret {0}", ret);
                    Outputer.WriteLine("[Tom.Hale]-Web Stream", "AddOneNVR2WebStreamService ret {0}", ret);
                }
                catch (Exception e)
                {
                    Outputer.WriteLog("[Tom.Hale]-MessageAgent", e);
                    throw;
                }
            }
        }

        public static unsafe void SetWebStreamDownloadPath(List<string> pathList)
        {
            // For an empty list the array has zero length, fixed then yields a null pointer, and
            // native code receives null with a count of 0.
            int pathCount = pathList.Count;
            Byte[] b_array = new Byte[pathCount * sizeof(WebStream_Download_Path)];
            fixed (Byte* pram = b_array)
            {
                try
                {
                    for (int i = 0; i < pathCount; i++)
                    {
                        // A null element throws NullReferenceException, which the catch below
                        // rethrows.
                        string strPath = pathList[i].ToString();
                        // A new struct starts zero-filled, so every byte after the copied string
                        // stays 0.
                        WebStream_Download_Path path = new WebStream_Download_Path();
                        // index records the entry's position in pathList, starting at 0.
                        path.index = (uint)i;
                        byte[] pByte = Encoding.UTF8.GetBytes(strPath);
                        // The pointer difference is the number of bytes from the start of the path
                        // field to the end of the struct. Encoded lengths must be strictly
                        // smaller, which leaves at least one zero byte after the text. For
                        // example, if that span were 260 bytes, a 259-byte path would pass and a
                        // 260-byte path would throw.
                        if (pByte.Length >= (int)((Byte*)(&path + 1) - path.path))
                            throw new ArgumentException("path too long", "pathList");
                        for (int j = 0; j < pByte.Length; j++)
                        {
                            path.path[j] = pByte[j];
                        }
                        for (int j = 0; j < sizeof(WebStream_Download_Path); j++)
                        {
                            // Offset i * sizeof(WebStream_Download_Path) places each struct in its
                            // own slot in the contiguous buffer.
                            pram[i * sizeof(WebStream_Download_Path) + j] = ((Byte*)&path)[j];
                        }
                    }
                    int ret = STREAM_CONTROL_SetRecordPath(pram, pathCount);
                    // Only 0 is treated as failure here, and it is turned into an exception.
                    if (ret == 0)
                        throw new InvalidOperationException("STREAM_CONTROL_SetRecordPath failed");
                }
                catch (Exception) 
                {                
                    // Rethrows unchanged, so both the length error and the native failure reach
                    // the caller.
                    throw;
                }
            }
        }
        /* NVR Servers---------------------------------------------------------------*/
        #endregion

        #region Video Codec
        /* Video Codec---------------------------------------------------------------*/
        /// <summary>
        /// 获取传送视频的编码,视频质量,图片质量
        /// </summary>
        public static unsafe VideoCodecInfor GetVideoCodecInfor()
        {
            // This default instance is what the caller gets if any exception is raised below.
            VideoCodecInfor videoCodecInfor = new VideoCodecInfor();
            try
            {
                Byte[] b_array = new Byte[sizeof(Video_Codec_Infor)];
                fixed (Byte* pram = b_array)
                {
                    Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "GetVideoCodecInfor Start");
                    int ret = STREAM_CONTROL_GetVideoCodec(pram);
                    Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "GetVideoCodecInfor ret {0}", ret);
                    // The native result is not checked. If native code wrote nothing, the struct
                    // is read from the zeroed bytes of the new array.
                    Video_Codec_Infor* pvci = (Video_Codec_Infor*)pram;
                    videoCodecInfor = ConvertUtil.StructToEntity(*pvci);
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so the method never throws to its caller.
                Outputer.WriteLog("[Tom.Hale]", e);
            }
            return videoCodecInfor;
        }

        /// <summary>
        /// 设定传送视频的编码,视频质量,图片质量
        /// </summary>
        public static unsafe void SetVideoCodecInfor(VideoCodecInfor vci)
        {
            Video_Codec_Infor vdci = ConvertUtil.EntityToStruct(vci);
            // vdci is a stack local and does not move, so its address can be passed without fixed.
            Video_Codec_Infor* pvdci = &vdci;
            byte* pByte = (byte*)pvdci;
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "SetVideoCodecInfor Start");
            // The result is only logged, and the method returns void.
            int ret = STREAM_CONTROL_SetVideoCodec(pByte);
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "SetVideoCodecInfor ret {0}", ret);
        }
        /* Video Codec---------------------------------------------------------------*/
        #endregion

        #region Max Connection
        /* Max Connection------------------------------------------------------------*/
        /// <summary>
        /// 获取WebStream Service 设置 Max Connection的数目
        /// </summary>
        public static unsafe int GetMaxConnection()
        {
            // Returns 0 if native code does not write the value, because the result code is not
            // used.
            int maxConnection = 0;
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "GetMaxConnection Start");
            int ret = STREAM_CONTROL_GetMaxClientEnable(&maxConnection);
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "GetMaxConnection ret {0}", ret);
            return maxConnection;
        }

        /// <summary>
        /// 设定WebStream Service 设置 Max Connection的数目
        /// </summary>
        public static void SetMaxConnection(int maxConnection)
        {
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "SetMaxConnection Start");
            int ret = STREAM_CONTROL_SetMaxClientEnable(maxConnection);
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "SetMaxConnection ret {0}", ret);
        }
        /* Max Connection------------------------------------------------------------*/
        #endregion

        #region Web Served IP Initialize
        /* Server Ip Initialize------------------------------------------------------*/
        /// <summary>
        /// 初始化提供WebStreamService的nvr的IP地址
        /// </summary>
        public static unsafe void initWebServerIP(string ip, int port)
        {
            // The IP text goes through ConvertDataTypeUtil.StringToBytes, and the resulting array
            // is pinned for the call.
            byte[] ipBytey = ConvertDataTypeUtil.StringToBytes(ip);
            fixed (Byte* pby_ip = ipBytey)
            {
                Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "initWebServerIP Start");
                // The port is passed first and the IP pointer second, matching the import's
                // parameter order.
                int ret = STREAM_CONTROL_StreamingServerInit(port, pby_ip);
                Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "initWebServerIP ret {0}", ret); 
            }
        }
        /* Server Ip Initialize------------------------------------------------------*/
        #endregion

        #region Web Service Internet Information Services
        /// <summary>
        /// 获取通讯端口 IIS(Internet Information Services)的状态
        /// </summary>
        public static unsafe int GetIISStatus()
        {
            int status = 0;
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "GetIISStatus Start");
            int Ret = STREAM_CONTROL_GetIISStatus(&status);
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "GetIISStatus ret {0}, status {1}", Ret, status);
            // A result of 0 is reported as -1 in place of the status, and any other result returns
            // the status native code wrote.
            if (Ret == 0) return -1;
            return status;
        }

        /// <summary>
        /// 设置通讯端口 IIS(Internet Information Services)的状态
        /// </summary>
        public static void SetIISStatus(int status)
        {
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "SetIISStatus Start");
            int ret = STREAM_CONTROL_SetIISStatus(status);
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "SetIISStatus ret {0}", ret);
        }

        /// <summary>
        /// 获取IIS(Internet Information Services)端口号
        /// </summary>
        public static unsafe int GetIISPort()
        {
            int port = 0;
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "SetIISPort Start");
            int ret = STREAM_CONTROL_GetIISPort(&port);
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "SetIISPort ret {0}, port {1}", ret, port);
            // Returns 0 if native code leaves port unwritten. The result code is logged but not
            // otherwise used.
            return port;
        }

        /// <summary>
        /// 设置IIS(Internet Information Services)端口号
        /// </summary>
        public static int SetIISPort(int port)
        {
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "SetIISPort Start");
            int ret = STREAM_CONTROL_SetIISPort(port);
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "SetIISPort ret {0}", ret);
            // The raw native code is returned so the caller can decide whether the set succeeded.
            return ret;
        }
        #endregion

        #region Web Service DomainServer for Web Stream
        /// <summary>
        /// 获取WebStreamServiceD的通讯端口以及域名
        /// </summary>
        /// <returns></returns>
        public static unsafe DomainServerForWebStream GetDomainInfor()
        {
            DomainServerForWebStream domainServerForWebStream = new DomainServerForWebStream();
            // This struct starts zeroed, and native code fills it through the pointer.
            Domain_Server_Infor dsi = new Domain_Server_Infor();
            Domain_Server_Infor* pdsi = &dsi;
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "GetDomainPort For WebServer Start");
            int ret = STREAM_CONTROL_GetDomainServer(pdsi);
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "GetDomainPort For WebServer ret {0}", ret);
            // Only a result of 1 converts the struct. Otherwise the caller gets the default entity
            // created above.
            if (ret == 1)
            {
                domainServerForWebStream = ConvertUtil.StructToEntity(dsi);
            }
            return domainServerForWebStream;
        }

        /// <summary>
        /// 设置WebStreamServiceD的通讯端口以及域名
        /// </summary>
        public static unsafe void SetDomainInfor(DomainServerForWebStream domainServerForWebStream)
        {
            Domain_Server_Infor dsi = ConvertUtil.EntityToStruct(domainServerForWebStream);
            // Passes the address of the stack-local converted struct, and the result is only
            // logged.
            Domain_Server_Infor* pdsi = &dsi;
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "SetDomainPort For WebServer Start");
            int ret = STREAM_CONTROL_SetDomainServer(pdsi);
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "SetDomainPort For WebServer ret {0}", ret);
        }
        #endregion

        #region Web Service Stream Server Port
        /// <summary>
        /// 获取Nvr >> WebService的通讯端口
        /// </summary>
        /// <returns></returns>
        public static unsafe int GetStreamServerPort()
        {
            int port = 0;
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "Get Web Stream Server Port For WebServer Start");
            int ret = STREAM_CONTROL_GetStreamServerPort(&port);
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "Get Web Stream Server Port For WebServer End Ret {0} Port {1}", ret, port);
            // Returns 0 when native code does not write the port. The result code is logged only.
            return port;
        }

        /// <summary>
        /// 设置Nvr >> WebService的通讯端口
        /// </summary>
        public static int SetStreamServerPort(int port)
        {
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "Set Web Stream Server Port For WebServer Start {0}", port);
            int ret = STREAM_CONTROL_SetStreamServerPort(port);
            Outputer.WriteLog("[Tom.Hale@WebStreamServiceUtil]", "Set Web Stream Server Port For WebServer End Ret {0}", ret);
            // Returns the native code unchanged for the caller to check.
            return ret;
        }
        #endregion
    }
}
