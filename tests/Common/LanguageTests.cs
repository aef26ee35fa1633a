using Veltario.NVR.Common.Utility;
using Xunit;

namespace Tests.Common
{
    public class LanguageTests
    {
        [Fact]
        public void CameraErrorsReadTheirTextsFromTheLanguageFile()
        {
            Assert.Equal("The camera did not answer.", CameraResponseErrorUtil.GetErrorMessage(1102));
            Assert.Equal("The camera refused the request (1503).", CameraResponseErrorUtil.GetErrorMessage(1503));
            Assert.Equal("The camera reported an unknown error.", CameraResponseErrorUtil.GetErrorMessage(4242));
            Assert.Equal("", CameraResponseErrorUtil.GetErrorMessage(0));
        }
    }
}
