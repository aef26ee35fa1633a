/*
 * Opens and closes NVR connections through the omnicomLib nvrServer object. CreateConnect returns
 * the connected object only when Connect reports status 0, and null otherwise. The DestroyConnect
 * overloads end a connection either by a cookie or by Disconnect, and return true for a null
 * server or status 0. Private helpers locate omnicom.dll and run one command in a hidden cmd.exe.
 */
using System;
using omnicomLib;
using Veltario.NVR.CommonLibrary.Utility;
using System.IO;
using Veltario.NVR.Common.Biz;
using System.Diagnostics;
using Veltario.NVR.Common.Forms;
using System.Windows.Forms;

namespace Veltario.NVR.Common.Utility
{
    public static class ConnectFactory
    {
        public static nvrServer CreateConnect(string serverIp, IntPtr handle)
        {
            // Same as the three-argument form, with Environments.OmnicomPort as the port.
            return CreateConnect(serverIp, handle, Environments.OmnicomPort);
        }

        /// <summary>
        /// 連接NVR的omnicom端口，失敗返回null
        /// </summary>
        public static nvrServer CreateConnect(string serverIp, IntPtr handle, int port)
        {
            try
            {
                nvrServer serverConnect = new nvrServer();
                uint ret = 0;
                // Connect reports its outcome through ret rather than by throwing; only 0 counts
                // as success below.
                serverConnect.Connect(ref ret, serverIp, port, handle);
                Outputer.WriteLine("[JOHN.DOE@ConnectFactory]", "CreateConnect ip -> {0} port -> {1} ret -> {2}", serverIp, port, ret);
                if (ret == 0)
                {
                    return serverConnect;
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[JOHN.DOE@ConnectFactory]", ex);
            }
            // Reached on a nonzero status or after a logged exception; both give callers null.
            return null;
        }

        public static bool DestroyConnect(nvrServer serverConnect, int cookie)
        {
            try
            {
                if (serverConnect == null)
                {
                    // A null server counts as already closed, so callers can pass an unconnected
                    // reference.
                    return true;
                }

                uint ret = 0;
                uint errCode = 0;
                // The int cookie is cast to uint, so -1 becomes 4294967295; errCode is filled in,
                // but only ret decides the result.
                serverConnect.DestroyConnect(ref ret, ref errCode, (uint)cookie);
                Outputer.WriteLine("[JOHN.DOE@ConnectFactory]", "DestroyConnect cookie -> {0} ret -> {1}", cookie, ret);
                if (ret == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[JOHN.DOE@ConnectFactory]", ex);
            }
            // Reached only after an exception, which is logged and turned into false instead of
            // propagating.
            return false;
        }

        public static bool DestroyConnect(omnicomLib.nvrServer serverConnect)
        {
            try
            {
                if (serverConnect == null)
                {
                    return true;
                }

                uint ret = 0;
                // Logging before and after Disconnect means a call that never returns leaves a
                // start line with no ret line.
                Outputer.WriteLog("[JOHN.DOE@ConnectFactory]", "DestroyConnect start");
                serverConnect.Disconnect(ref ret);
                Outputer.WriteLog("[JOHN.DOE@ConnectFactory]", "DestroyConnect ret -> {0}", ret);
                if (ret == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[JOHN.DOE@ConnectFactory]", ex);
            }
            return false;
        }


        private static string GetOmnicomDLL()
        {
            // Plain concatenation, so AppPath must already end with a separator.
            string outputPath = Environments.AppPath + "omnicom.dll";
            if (!File.Exists(outputPath))
            {
                // When omnicom.dll is missing, it is restored from the OmnicomBake subfolder; if
                // that copy is missing too, an empty path is returned rather than null.
                string source = Environments.AppPath + "OmnicomBake\\omnicom.dll";
                if (File.Exists(source))
                {
                    File.Copy(source, outputPath, true);
                    return outputPath;
                }
                else
                {
                    return "";
                }
            }
            return outputPath;
        }

        private static void regControl(string cmd)
        {
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = "cmd.exe";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                process.StandardInput.WriteLine(cmd);
                // Without this exit, the shell would keep waiting for input and WaitForExit would
                // not return.
                process.StandardInput.WriteLine("exit");
                process.WaitForExit();
                process.Close();
            }
            catch (Exception ex)
            {
                // Failures are only logged; the caller gets no signal.
                Outputer.WriteLog("[JOHN.DOE]", ex);
            }
        }
    }
}
