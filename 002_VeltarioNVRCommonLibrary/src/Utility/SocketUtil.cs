using System.Net.Sockets;

namespace Veltario.NVR.CommonLibrary.Utility
{
    /// <summary>
    /// Fixed-size messages over a connected socket: a string goes out as the bytes of
    /// ConvertDataTypeUtil.StringToBytes, and a read waits for the whole block (or the end of the stream).
    /// </summary>
    public class SocketUtil
    {
        public static void SendData(Socket socket, string message)
        {
            byte[] data = ConvertDataTypeUtil.StringToBytes(message);
            int sent = 0;
            while (sent < data.Length)
                sent += socket.Send(data, sent, data.Length - sent, SocketFlags.None);
        }

        /// <summary>
        /// Reads <paramref name="size"/> bytes; fewer only when the peer closes the connection first.
        /// </summary>
        public static byte[] ReceiveData(Socket socket, int size)
        {
            byte[] buffer = new byte[size];
            int received = 0;
            while (received < size)
            {
                int count = socket.Receive(buffer, received, size - received, SocketFlags.None);
                if (count == 0)
                    break;
                received += count;
            }
            if (received < size)
                System.Array.Resize(ref buffer, received);
            return buffer;
        }
    }
}
