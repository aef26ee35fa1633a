namespace Veltario.NVR.CoreType.Entity
{
    /// <summary>
    /// 请求与返回路径 
    /// </summary>
    public class MSMQPath
    {
        /// <summary>
        /// Web客户端请求通道
        /// </summary>
        public const string MESSAGGE_QUEUE_REQUEST_PATH = "webclient2agentrequest";
        /// <summary>
        /// Web客户端返回通道
        /// </summary>
        public const string MESSAGGE_QUEUE_RESPONSE_PATH = "webclient2agentresponse";

        /// <summary>
        /// Web客户端请求Online请求通道
        /// </summary>
        public const string MESSAGGE_QUEUE_ONLINE_REQUEST_PATH = "webclient2agentrequestonline";

        /// <summary>
        /// Web客户端请求Online返回通道
        /// </summary>
        public const string MESSAGGE_QUEUE_ONLINE_RESPONSE_PATH = "webclient2agentresponseonline";
    }
}
