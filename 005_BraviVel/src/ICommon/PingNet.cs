namespace ICommon
{
    public class PingNet
    {

        static IPingNet ping = null;
        static object pingObj = new object();

        public static bool PingIp(string ipAddress)
        {
            // The lock guards both the one-time creation and every ping, so concurrent callers
            // ping one at a time.
            lock (pingObj)
            {

                if (ping == null)
                    ping = DALFactory.Create_PingNet();
                return ping.PingIp(ipAddress);
            }
        }
    }
}
