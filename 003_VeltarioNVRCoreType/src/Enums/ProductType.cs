/*
 * Program kinds in the suite, from Client (0) through Others (5), then the products from
 * UnKnown (6) to Surveillance_B_2G (28).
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
        Others,
        UnKnown = 6,
        Normal = 7,
        NVR = 8,
        VMS = 9,
        SMR = 10,
        SMR8000SIM = 11,
        SNC = 12,
        VIP = 13,
        PNP = 14,
        MOCHA = 15,
        FDMOCHA = 16,
        MainConsole = 17,
        MiddlewareMainConsole = 18,
        MiddlewareStation = 19,
        ClientStation = 20, CLIENT_STATION = ClientStation,
        CENTER_STATION = 21,
        MatrixSlave = 22,
        MonitorCenter = 23,
        DigitalCenter = 24,
        ENTERPRISE = 25,
        Medialooks = 26,
        NotApplicable = 27,
        Surveillance_B_2G = 28
    }
}
