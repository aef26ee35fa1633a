using System.Collections.Generic;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Xunit;

namespace Tests.CoreType
{
    public class DomainMessageInforTests
    {
        private static DomainMessageType Event(string name)
        {
            var message = new DomainMessageInfor();
            message.SetMessageEvent(name);
            return message.Event;
        }

        [Fact]
        public void EventNamesMapToTheMessageTypesTheConsoleHandles()
        {
            Assert.Equal(DomainMessageType.NVR_JOIN_DOMAIN, Event("JoinDomain"));
            Assert.Equal(DomainMessageType.NVR_OFFLINE, Event("OFFLINE_EVENT"));
            Assert.Equal(DomainMessageType.DIO_AREA_UPDATE, Event("dioareaconfigupdate"));
            // The main console and the download jobs name the same messages otherwise.
            Assert.Equal(DomainMessageType.AddNoteLabel, Event("addlabel"));
            Assert.Equal(DomainMessageType.DeleteNoteLabel, Event("deletelabel"));
            Assert.Equal(DomainMessageType.NVRIPChange, Event("nvripchange"));
            Assert.Equal(DomainMessageType.ChangeDomainIP, Event("ipchange"));
            Assert.Equal(DomainMessageType.NVROnOffLine, Event("online"));
            Assert.Equal(DomainMessageType.Download_View, Event("viewupdate"));
            Assert.Equal(DomainMessageType.UploadPlugImageSuccess, Event("plugimagesupdate"));

            // An unknown name keeps the event it had.
            var message = new DomainMessageInfor();
            message.SetMessageEvent("userdelete");
            message.SetMessageEvent("nosuchevent");
            Assert.Equal(DomainMessageType.DeleteUser, message.Event);

            message.MessageData = new Dictionary<string, string> { { "selfip", "10.0.0.5" } };
            Assert.Equal("10.0.0.5", message.GetSenderActionClientIp());
        }
    }
}
