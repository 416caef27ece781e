/*
 * Sends one ping at a time by taking a static lock, then hands the address to PingProbe. PingProbe
 * sends one ICMP echo and returns true only when the reply's status is Success; an empty address,
 * a failed send or any exception gives false.
 */
using System;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace Soft.Core
{
    public class PingNet
    {
        /// <summary>
        /// Shared by every PingIp call, so pings made through it never overlap.
        /// </summary>
        private static Object lockObj=new object();

        /// <summary>
        /// ping
        /// </summary>
        public static bool PingIp(string ipAddress)
        {
            lock (lockObj)
            {
                return Net.Reachability.PingProbe.IsReachable(ipAddress);
            }
        }
    }
}

namespace Net.Reachability
{
    internal class PingProbe
    {
        public static bool IsReachable(string addr)
        {
            //创建Ping对象
            Ping p = new Ping();

            if (string.IsNullOrEmpty(addr))
            {
                return false;
            }

            bool resultValue = false;
            //用于设置等待ICMP“EchoReply”消息的超时时间(以毫秒为单位)
            try
            {
                // Waits at most 100 ms, so a slower reply counts as unreachable.
                PingReply reply = p.Send(addr, 100);

                //ping完毕
                if (reply.Status == IPStatus.Success)
                {
                    resultValue = true;
                }
            }
            catch { }

            return resultValue;
        }
    }
}
