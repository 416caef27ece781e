using System.Collections.Generic;

namespace BraviVel.Client.INet
{
    /// <summary>
    /// The update service's endpoints.
    /// </summary>
    public static class BraviVelUpdateService
    {
        /// <summary>
        /// The endpoint URLs of the server list file ("BraviVel_Server", see BraviVel_Server.Load), in their order.
        /// </summary>
        public static List<string> GetVeriyfyServerV2()
        {
            return BraviVel_Server.Load().VerifyServerList;
        }
    }
}
