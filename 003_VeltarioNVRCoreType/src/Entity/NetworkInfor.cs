/*
 * Carries one network interface setting: a type code, a DHCP flag, and four IPv4 values held as
 * four-byte arrays. Equality compares the addresses only when DHCP is off. Two static settings
 * must therefore match byte for byte, while two DHCP settings of the same type are equal whatever
 * addresses they hold.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    // This class is using for Get / Set Network information.
    public class NetworkInfor
    {
        private int _type = 0;

        private int _dhcp = 0;

        private byte[] _ip = new byte[4];

        private byte[] mask = new byte[4] { 0xff, 0xff, 0xff, 0 };

        private byte[] gate = new byte[4];

        private byte[] dns = new byte[4];

        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public int DHCP
        {
            get { return _dhcp; }
            set { _dhcp = value; }
        }

        public byte[] IP
        {
            get { return _ip; }
            set { _ip = value; }
        }

        public byte[] Mask
        {
            get { return mask; }
            set { mask = value; }
        }

        public byte[] Gate
        {
            get { return gate; }
            set { gate = value; }
        }

        public byte[] DNS
        {
            get { return dns; }
            set { dns = value; }
        }

        public override bool Equals(object obj)
        {
            NetworkInfor ni = obj as NetworkInfor;
            if (ni == null)
                return false;
            if (_type != ni._type)
                return false;
            if (_dhcp != ni._dhcp)
                return false;
            // With _dhcp zero, each of the four octets of IP, mask, gateway and DNS must match.
            // Any array assigned through a setter must therefore hold at least four bytes, or the
            // indexing throws.
            if (_dhcp == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (_ip[i] != ni._ip[i])
                        return false;
                    if (mask[i] != ni.mask[i])
                        return false;
                    if (gate[i] != ni.gate[i])
                        return false;
                    if (dns[i] != ni.dns[i])
                        return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return (_type * 397) ^ _dhcp;
        }
    }
}
