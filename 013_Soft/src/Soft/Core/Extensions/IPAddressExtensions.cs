/*
 * Static helpers for IP addresses: they find the local host's first address of a family, mask an
 * address byte by byte, classify addresses as intranet or multicast, and convert between IPv4 and
 * IPv4-mapped IPv6 forms. The static constructor builds fixed IPv4 reference addresses and their
 * mapped IPv6 twins once, and IsOnIntranet compares against them. And relies on
 * GetAddressAndMaskBytes to reject operands of different lengths. IsMulticast uses
 * IsIPv4MappedToIPv6 and MapToIPv4 to unwrap mapped addresses before testing the first byte.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace Soft.Core.Extensions
{
    public static class IPAddressExtensions
    {
        /// <summary>
        /// 静态构造函数
        /// </summary>
        static IPAddressExtensions()
        {

            IPv4LoopbackAddress = IPAddress.Parse("127.0.0.1");
            IPv4BroadcastAddress = IPAddress.Parse("255.255.255.255");
            IPv4NetLocalGroup = IPAddress.Parse("169.254.0.0");
            IPv4NetMaskLocalGroup = IPAddress.Parse("255.255.0.0");
            IPv4NetMaskOfLoopbackAddress = IPAddress.Parse("255.0.0.0");
            IPv4LoopbackAddressForMappedIPv6 = IPv4LoopbackAddress.MapToIPv6();
            IPv4BroadcastAddressForMappedIPv6 = IPv4BroadcastAddress.MapToIPv6();
            IPv4NetLocalGroupForMappedIPv6 = IPv4NetLocalGroup.MapToIPv6();
            IPv4NetMaskLocalGroupForMappedIPv6 = IPv4NetMaskLocalGroup.MapToIPv6();
            IPv4NetMaskOfLoopbackAddressForMappedIPv6 = IPv4NetMaskOfLoopbackAddress.MapToIPv6();
        }

        #region Ipv4/Ipv6分组
        private static IPAddress IPv4LoopbackAddress;

        private static IPAddress IPv4BroadcastAddress;

        private static IPAddress IPv4NetLocalGroup;

        private static IPAddress IPv4NetMaskLocalGroup;

        private static IPAddress IPv4NetMaskOfLoopbackAddress;

        private static IPAddress IPv4LoopbackAddressForMappedIPv6;

        private static IPAddress IPv4BroadcastAddressForMappedIPv6;

        private static IPAddress IPv4NetLocalGroupForMappedIPv6;

        private static IPAddress IPv4NetMaskLocalGroupForMappedIPv6;

        private static IPAddress IPv4NetMaskOfLoopbackAddressForMappedIPv6;
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IPAddress GetFirstV4IPAddress()
        {
            return GetFirstIPAddress(AddressFamily.InterNetwork);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IPAddress GetFirstIPAddress(AddressFamily addressFamily)
        {
            // Resolves the local host name and scans its address list in the order the resolver
            // returns it, so the first match wins.
            var addresslist = Dns.GetHostEntry(Dns.GetHostName()).AddressList;

            foreach (var ipAddress in addresslist)
            {
                if (ipAddress.AddressFamily == addressFamily)
                {
                    return ipAddress;
                }
            }
            return IPAddress.None;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetAddressAndMaskBytes(IPAddress ipAddress, IPAddress mask, out byte[] addressBytes, out byte[] maskBytes)
        {
            if (ipAddress == null)
            {
                throw new ArgumentNullException("ipAddress");
            }

            if (mask == null)
            {
                throw new ArgumentNullException("mask");
            }
            addressBytes = ipAddress.GetAddressBytes();
            maskBytes = mask.GetAddressBytes();

            // IPv4 gives 4 bytes and IPv6 gives 16, so pairing an IPv4 address with an IPv6 mask,
            // or the reverse, throws here instead of indexing past the shorter array.
            if (addressBytes.Length != maskBytes.Length)
            {
                throw new ArgumentException("ipAddress or mask");
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IPAddress And(this IPAddress ipAddress, IPAddress mask)
        {
            byte[] addressBytes;
            byte[] maskBytes;

            GetAddressAndMaskBytes(ipAddress, mask, out addressBytes, out maskBytes);

            var resultBytes = new byte[addressBytes.Length];

            for (int i = 0, total = addressBytes.Length; i < total; i++)
            {
                resultBytes[i] = (byte)(addressBytes[i] & maskBytes[i]);
            }
            return new IPAddress(resultBytes);
        }

        /// <summary>
        /// 是否为内网Ip
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsOnIntranet(this IPAddress ipAddress)
        {
            if (IPv4LoopbackAddress.Equals(ipAddress))
            {
                return false;
            }

            //是否为回送地址
            var result = IPAddress.IsLoopback(ipAddress);

            // Only non-loopback addresses reach the family checks; a loopback result is returned
            // as is.
            if (!result)
            {
                //如果地址是IPv6
                if (ipAddress.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    // The IPv6 branch runs the same three tests as the IPv4 branch below, but
                    // against the mapped constants.
                    result = ipAddress.Equals(IPv4BroadcastAddressForMappedIPv6);
                    result = result || ipAddress.Equals(ipAddress.And(IPv4NetMaskOfLoopbackAddressForMappedIPv6));
                    result = result || IPv4NetLocalGroup.Equals(ipAddress.And(IPv4NetLocalGroupForMappedIPv6))
                        && ipAddress.Equals(ipAddress.And(IPv4NetMaskLocalGroupForMappedIPv6));
                }
                else if (ipAddress.AddressFamily == AddressFamily.InterNetwork)//如果地址是ipv4
                {
                    result = ipAddress.Equals(IPv4BroadcastAddress);
                    result = result || ipAddress.Equals(ipAddress.And(IPv4NetMaskOfLoopbackAddress));
                    result = result || IPv4NetLocalGroup.Equals(ipAddress.And(IPv4NetLocalGroup))
                        && ipAddress.Equals(ipAddress.And(IPv4NetMaskLocalGroup));
                }
                else
                {
                    // Any family other than InterNetwork or InterNetworkV6 throws instead of
                    // returning false.
                    throw new NotSupportedException("Unsupported IP address！");
                }
            }

            return result;
        }

        /// <summary>
        /// 是否组播地址(IPv4与IPv6)
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean IsMulticast(this IPAddress ip)
        {
            // IPv6 multicast is accepted at once. A mapped address is unwrapped so that its IPv4
            // bytes are the ones tested.
            if (ip.IsIPv6Multicast)
            {
                return true;
            }

            if (ip.IsIPv4MappedToIPv6())
            {
                ip = ip.MapToIPv4();
            }

            var b = ip.GetAddressBytes()[0];

            if (b < 224 || b > 239)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 映射IPv6到IPv4
        /// Maps the specified <see cref="IPAddress" /> instance to an IPv4 instance.
        /// </summary>
        /// <param name="ip">An IPv6 or IPv4 address.</param>
        /// <returns>The IPv4 address
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IPAddress MapToIPv4(this IPAddress ip)
        {
            // If the address is already an IPv4 address, just return it directly.
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
                return ip;
            }

            // Stays all zeros for a family that is neither IPv4 nor IPv6, which yields 0.0.0.0.
            var ipv6Numbers = new UInt16[8];

            // Convert each pair of bytes to a 16-bit unsigned integer (short).
            if (ip.AddressFamily == AddressFamily.InterNetworkV6)
            {
                var ipv6Bytes = ip.GetAddressBytes();
                for (var i = 0; i < 8; i++)
                {
                    ipv6Numbers[i] = (UInt16)((ipv6Bytes[i * 2] * 256) + ipv6Bytes[(i * 2) + 1]);
                }
            }

            // Convert to IPv4.
            var injectAddress = ((((ipv6Numbers[6] & 0xFF00) >> 8) | ((ipv6Numbers[6] & 0x00FF) << 8)) |
                                    ((((ipv6Numbers[7] & 0xFF00) >> 8) | ((ipv6Numbers[7] & 0x00FF) << 8)) << 16));
            // The last two groups are byte-swapped and joined so that the first IPv4 octet lands
            // in the lowest byte, the order the IPAddress(long) constructor reads. Continuing the
            // example, 0xA8C0 | 0x0201 << 16 = 0x0201A8C0, which is 192.168.1.2. The upper 96 bits
            // are ignored, so any IPv6 address maps to its last four bytes.
            var ipAddress = new IPAddress((uint)injectAddress);
            return ipAddress;
        }

        /// <summary>
        /// Maps the specified <see cref="IPAddress" /> instance to an IPv6 instance.
        /// </summary>
        /// <param name="ip">An IPv6 or IPv4 address.</param>
        /// <returns>The ipAddress address.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IPAddress MapToIPv6(this IPAddress ip)
        {
            if (ip.AddressFamily == AddressFamily.InterNetworkV6)
            {
                return ip;
            }

            // Builds ::ffff:a.b.c.d, where bytes 0 to 9 stay zero, bytes 10 and 11 are 0xFF, and
            // the IPv4 octets fill bytes 12 to 15.
            var bytes = new byte[16];
            bytes[10] = 0xFF;
            bytes[11] = 0xFF;
            bytes[12] = (byte)(ip.Address & 0xFF);
            bytes[13] = (byte)((ip.Address >> 8) & 0xFF);
            bytes[14] = (byte)((ip.Address >> 0x10) & 0xFF);
            bytes[15] = (byte)((ip.Address >> 0x18) & 0xFF);

            var ipAddress = new IPAddress(bytes);

            return ipAddress;
        }


        /// <summary>
        /// Determines whether the specified ip is IPv4 address mapped to IPv6.
        /// </summary>
        /// <param name="ip">The ip address.</param>
        /// <returns>
        /// 	<c>true</c> if the specified ip is mapped v4 address; otherwise, <c>false</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean IsIPv4MappedToIPv6(this IPAddress ip)
        {
            if (ip.AddressFamily != AddressFamily.InterNetworkV6)
            {
                return false;
            }
            var bytes = ip.GetAddressBytes();
            // A mapped address has ten zero bytes, then 0xFF 0xFF, then the IPv4 bytes. Any
            // nonzero byte among the first ten means it is some other IPv6 address.
            for (var i = 0; i < 10; i++)
            {
                if (bytes[i] != 0)
                {
                    return false;
                }
            }
            return bytes[10] == 0xFF && bytes[11] == 0xFF;
        }
    }
}
