/*
 * Thumbnails of recorded video for the alarm lists (PopupForm1): the first I-frame of a camera's
 * recording in a time range, asked of the NVR on its stream port in the form of that port's other
 * requests (EventSearchUtil: "PLAY /<what>?ch=.. start=.. end=..", answered by a 512-byte line that
 * starts with "VIDEO"), the picture following the answer line as an image file until the NVR closes
 * the connection. An NVR that sends no picture within the timeout gives null: no thumbnail.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CommonLibrary.Utility;

namespace Veltario.NVR.Common.Utility
{
    public static class StreamUtil
    {
        private const int TIMEOUT_MS = 3000;
        private const int ANSWER_SIZE = 512;

        /// <summary>
        /// The I-frame of [startTime, endTime] (Unix seconds) of the camera, scaled to size; with
        /// withMask the NVR draws the privacy mask's outline on it. Null when the NVR gives none.
        /// </summary>
        public static Bitmap GetIFrmaeMaskOutline(string serverIp, int cameraId, int startTime, int endTime, Size size, bool withMask, string serverId)
        {
            Socket socket = SocketFactory.CreateSocketObjectForNVRServer(serverIp, (ushort)Environments.GetServerStreamPort(serverId));
            if (socket == null) return null;
            try
            {
                socket.ReceiveTimeout = TIMEOUT_MS;
                SocketUtil.SendData(socket, string.Format("PLAY /iframe?ch={0} start={1} end={2} mask={3}", cameraId, startTime, endTime, withMask ? 1 : 0));
                if (!ConvertDataTypeUtil.ArrayToString(SocketUtil.ReceiveData(socket, ANSWER_SIZE)).StartsWith("VIDEO")) return null;
                using (MemoryStream picture = new MemoryStream())
                {
                    byte[] buffer = new byte[8192];
                    int count;
                    while ((count = socket.Receive(buffer)) > 0)
                        picture.Write(buffer, 0, count);
                    picture.Position = 0;
                    using (Image frame = Image.FromStream(picture))
                        return new Bitmap(frame, size);
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[StreamUtil@GetIFrmaeMaskOutline]", ex);
                return null;
            }
            finally
            {
                SocketFactory.DestroySocketObject(socket);
            }
        }
    }
}
