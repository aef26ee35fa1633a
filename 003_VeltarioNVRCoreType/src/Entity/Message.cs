/*
 * Pairs a message id string with an untyped payload. Because the payload is object, a receiver
 * must cast it to the type the id implies.
 */
namespace Veltario.NVR.CoreType.Entity
{
    /// <summary>
    /// 消息容器
    /// </summary>
    public class Message
    {
        private string messageId;//消息名称
        private object obj;//消息承载的内容

        public string MessageId
        {
            get { return messageId; }
            set { messageId = value; }
        }
        public object Obj
        {
            get { return obj; }
            set { obj = value; }
        }
    }
}
