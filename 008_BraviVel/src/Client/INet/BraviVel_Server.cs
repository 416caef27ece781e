/*
 * Keeps the list of verification service URLs that the client persists through Serializer. Each
 * entry is stored encrypted with Encryption.Dese and held in memory as plain text. When nothing is
 * stored, Load builds and saves a default list of thirteen endpoints. Otherwise it decrypts the
 * stored list, then brings it up to date by replacing, removing and adding known endpoints, saving
 * only if something changed. Save encrypts every entry in place, packs the object and decrypts the
 * entries back, so callers see plain URLs before and after the call.
 */
using Soft.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraviVel.Client.INet
{
    [Serializable]
    public class BraviVel_Server
    {
        /// <summary>
        /// Holds plain-text URLs at all times except while Save is packing the object.
        /// </summary>
        List<string> verifyServerList =new List<string>();
        public List<string> VerifyServerList
        {
            get { return verifyServerList; }
            set { verifyServerList = value; }
        }
        public static BraviVel_Server Load()
        {
            // A null result from Unpack is taken to mean no saved list; the name passed here must
            // match the one Save hands to Pack.
            var k = (BraviVel_Server)Serializer.Unpack("BraviVel_Server", typeof(BraviVel_Server));
            if (k == null)
            {

                // The defaults are written out once here, so later loads go through the else
                // branch instead.
                k = new BraviVel_Server();
                k.VerifyServerList.Add("http://s11.update-server.example/Service/BraviVelUpdateService.asmx");
                k.VerifyServerList.Add("http://servera.update-server.example/Service/BraviVelUpdateService.asmx");
                k.VerifyServerList.Add("http://s12.update-server.example/Service/BraviVelUpdateService.asmx");
                k.VerifyServerList.Add("http://servera.update-server.example:83/Service/BraviVelUpdateService.asmx");
                k.VerifyServerList.Add("http://backup.update-server.example:81/Service/BraviVelUpdateService.asmx");
                k.VerifyServerList.Add("http://backup.update-server.example:82/Service/BraviVelUpdateService.asmx");
                k.VerifyServerList.Add("http://service.update-server.example/Service/BraviVelUpdateService.asmx");
                k.VerifyServerList.Add("http://node-a.update-server.example/Service/BraviVelUpdateService.asmx");
                k.VerifyServerList.Add("http://service.update-server.example:64/Service/BraviVelUpdateService.asmx");
                k.VerifyServerList.Add("http://node-b.update-server.example/Service/BraviVelUpdateService.asmx");
                k.VerifyServerList.Add("http://node-a.update-server.example:88/Service/BraviVelUpdateService.asmx");
                k.VerifyServerList.Add("http://s10.update-server.example/Service/BraviVelUpdateService.asmx");
                k.VerifyServerList.Add("http://node-c.update-server.example/Service/BraviVelUpdateService.asmx");

                // Save encrypts these plain defaults before packing them.
                k.Save();
            }
            else
            {
                // Stored entries are hex ciphertext, so each is decrypted in place before the
                // checks below, which compare against plain URLs.
                for (int i = 0; i < k.VerifyServerList.Count; i++)
                {
                    k.VerifyServerList[i] = Encryption.Desd(k.VerifyServerList[i]);
                }
                // Only the first slot is checked for the old address. It is rewritten and saved at
                // once, apart from the changed flag, so this path can save twice in one load.
                if (k.VerifyServerList.Count > 0 && k.VerifyServerList[0] == "http://83.update-server.example/Service/BraviVelUpdateService.asmx")
                {
                    k.VerifyServerList[0] = "http://s11.update-server.example/Service/BraviVelUpdateService.asmx";
                    k.Save();
                }
                var changed = false;
                // A short list gets two entries appended without checking whether they are already
                // present. For example, a list of 3 grows to 5, and the added entries may
                // duplicate existing ones.
                if (k.VerifyServerList.Count < 4)
                {
                    k.VerifyServerList.Add("http://servera.update-server.example:83/Service/BraviVelUpdateService.asmx");
                    k.VerifyServerList.Add("http://backup.update-server.example:81/Service/BraviVelUpdateService.asmx");
                    changed = true;
                }
                // List.Remove drops only the first matching entry, so a duplicated retired URL
                // would leave one copy behind.
                if (ExistsK(k.VerifyServerList, "http://retired.update-server.example/Service/BraviVelUpdateService.asmx"))
                {
                    k.VerifyServerList.Remove("http://retired.update-server.example/Service/BraviVelUpdateService.asmx");
                    changed = true;
                }
                if (!ExistsK(k.VerifyServerList, "http://service.update-server.example/Service/BraviVelUpdateService.asmx"))
                {
                    k.VerifyServerList.Add("http://service.update-server.example/Service/BraviVelUpdateService.asmx");
                    changed = true;
                }
                if (!ExistsK(k.VerifyServerList, "http://node-a.update-server.example/Service/BraviVelUpdateService.asmx"))
                {
                    k.VerifyServerList.Add("http://node-a.update-server.example/Service/BraviVelUpdateService.asmx");
                    changed = true;
                }
                if (!ExistsK(k.VerifyServerList, "http://service.update-server.example:64/Service/BraviVelUpdateService.asmx"))
                {
                    k.VerifyServerList.Add("http://service.update-server.example:64/Service/BraviVelUpdateService.asmx");
                    changed = true;
                }
                // The step above guarantees the plain service URL is present, so IndexOf is
                // non-negative here and the port 82 entry is inserted just before it.
                if (!ExistsK(k.VerifyServerList, "http://backup.update-server.example:82/Service/BraviVelUpdateService.asmx"))
                {
                    var ix = k.VerifyServerList.IndexOf("http://service.update-server.example/Service/BraviVelUpdateService.asmx");
                    if (ix >= 0)
                    {
                        k.VerifyServerList.Insert(ix, "http://backup.update-server.example:82/Service/BraviVelUpdateService.asmx");
                        changed = true;
                    }
                }
                if (!ExistsK(k.VerifyServerList, "http://node-b.update-server.example/Service/BraviVelUpdateService.asmx"))
                {
                    k.VerifyServerList.Add("http://node-b.update-server.example/Service/BraviVelUpdateService.asmx");
                    changed = true;
                }
                if (!ExistsK(k.VerifyServerList, "http://node-a.update-server.example:88/Service/BraviVelUpdateService.asmx"))
                {
                    k.VerifyServerList.Add("http://node-a.update-server.example:88/Service/BraviVelUpdateService.asmx");
                    changed = true;
                }
                if (!ExistsK(k.VerifyServerList, "http://s10.update-server.example/Service/BraviVelUpdateService.asmx"))
                {
                    k.VerifyServerList.Add("http://s10.update-server.example/Service/BraviVelUpdateService.asmx");
                    changed = true;
                }
                if (!ExistsK(k.VerifyServerList, "http://node-c.update-server.example/Service/BraviVelUpdateService.asmx"))
                {
                    k.VerifyServerList.Add("http://node-c.update-server.example/Service/BraviVelUpdateService.asmx");
                    changed = true;
                }

                // One save covers every addition and the removal, and an unchanged list is not
                // rewritten.
                if (changed)
                {
                    k.Save();
                }
            }
            return k;
        }

        /// <summary>
        /// Uses exact, case-sensitive string equality, so a URL that differs only in case or by a
        /// trailing slash counts as absent.
        /// </summary>
        private static bool ExistsK(List<string> k, string http)
        {
            return k.Any(https => https == http);
        }

        /// <summary>
        /// The encrypt, pack, decrypt order keeps the persisted form encrypted while the live
        /// object stays readable. If Pack throws, the entries remain encrypted in memory.
        /// </summary>
        public void Save()
        {
            for (int i = 0; i < VerifyServerList.Count; i++)
            {
                VerifyServerList[i] = Encryption.Dese(VerifyServerList[i]);
            }
            Serializer.Pack("BraviVel_Server", this);
            for (int i = 0; i < VerifyServerList.Count; i++)
            {
                VerifyServerList[i] = Encryption.Desd(VerifyServerList[i]);
            }
        }
    }
}
