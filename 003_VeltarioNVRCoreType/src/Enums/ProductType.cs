/*
 * Program kinds in the suite, from Client (0) through Others (5).
 */
using System;

namespace Veltario.NVR.CoreType.Enums
{
    public enum ProductType
    {
        Client,
        Console,
        SystemTray,
        VideoStation,
        VideoPlayer,
        Others
    }
}
