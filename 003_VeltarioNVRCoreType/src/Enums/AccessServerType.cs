/*
 * Names the server access modes: DIRECTLY (0) and INTERNET (1), which other spellings share
 * (Direct, IP, Local; Internet, Domain, ...), then the other access kinds from NVR (2) on.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum AccessServerType
    {
        DIRECTLY, 
        INTERNET,
        Direct = DIRECTLY, DIRECT = DIRECTLY, IP = DIRECTLY, Acess_Server_By_IP = DIRECTLY, Local = DIRECTLY,
        Internet = INTERNET, Acess_Server_By_MAP = INTERNET, Domain = INTERNET, DomainServer = INTERNET,
        NVR = 2,
        Center = 3,
        Enterprise = 4,
        R2 = 5,
        VPN = 6,
        Stream_Server = 7,
        SurveillanceServer = 8
    }
}
