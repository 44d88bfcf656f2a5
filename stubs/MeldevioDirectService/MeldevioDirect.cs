// Stand-in for the hotel's MeldevioDirect web service, which cannot be reached here. A small WCF host
// (BasicHttpBinding, security None) with the contract the OTA block console (005) was generated from:
// only OTA_BlockHotel and OTA_RemoveBlockOnHotel are declared. It keeps each hotel's block in memory.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;

namespace MeldevioDirectService
{
    [ServiceContract(Namespace = "http://meldeviodirecthost.pelsadex.dk")]
    public interface IMeldevioDirect
    {
        [OperationContract(Action = "http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_BlockHotel", ReplyAction = "http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_BlockHotelResponse")]
        string OTA_BlockHotel(string hotelCode, string uniqueID, string reason);

        [OperationContract(Action = "http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_RemoveBlockOnHotel", ReplyAction = "http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_RemoveBlockOnHotelResponse")]
        string OTA_RemoveBlockOnHotel(string hotelCode, string uniqueID);
    }

    /// <summary>
    /// A hotel is blocked by a request (its unique ID) for a reason; only the same unique ID removes it.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class MeldevioDirect : IMeldevioDirect
    {
        class Block
        {
            public string UniqueID;
            public string Reason;
        }

        readonly Dictionary<string, Block> blocks = new Dictionary<string, Block>();

        public bool IsBlocked(string hotelCode)
        {
            lock (blocks)
                return blocks.ContainsKey(hotelCode);
        }

        public string OTA_BlockHotel(string hotelCode, string uniqueID, string reason)
        {
            string reply;
            lock (blocks)
            {
                Block block;
                if (blocks.TryGetValue(hotelCode, out block))
                    reply = "Hotel " + hotelCode + " is already blocked (" + block.Reason + ")";
                else
                {
                    blocks[hotelCode] = new Block { UniqueID = uniqueID, Reason = reason };
                    reply = "Hotel " + hotelCode + " blocked (" + reason + ")";
                }
            }
            Console.WriteLine("OTA_BlockHotel " + hotelCode + " " + uniqueID + ": " + reply);
            return reply;
        }

        public string OTA_RemoveBlockOnHotel(string hotelCode, string uniqueID)
        {
            string reply;
            lock (blocks)
            {
                Block block;
                if (!blocks.TryGetValue(hotelCode, out block))
                    reply = "Hotel " + hotelCode + " is not blocked";
                else if (block.UniqueID != uniqueID)
                    reply = "Hotel " + hotelCode + " stays blocked: blocked by request " + block.UniqueID;
                else
                {
                    blocks.Remove(hotelCode);
                    reply = "Block removed on hotel " + hotelCode;
                }
            }
            Console.WriteLine("OTA_RemoveBlockOnHotel " + hotelCode + " " + uniqueID + ": " + reply);
            return reply;
        }
    }

    public static class Program
    {
        /// <summary>
        /// Opens the service at the given address (http://127.0.0.1:PORT/...) and returns the host;
        /// the service object holds the block state.
        /// </summary>
        public static ServiceHost Start(string address, MeldevioDirect service)
        {
            ServiceHost host = new ServiceHost(service, new Uri(address));
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.Security.Mode = BasicHttpSecurityMode.None;
            host.AddServiceEndpoint(typeof(IMeldevioDirect), binding, "");
            // Mono's Open leaves an ambient transaction on the calling thread, in which a later SqlConnection
            // of that thread tries to enlist (the console in a test process): open on a thread of its own.
            Exception failure = null;
            Thread opener = new Thread(() => { try { host.Open(); } catch (Exception e) { failure = e; } });
            opener.Start();
            opener.Join();
            if (failure != null)
                throw failure;
            return host;
        }

        static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "http://127.0.0.1:8090/MeldevioDirect";
            Start(address, new MeldevioDirect());
            Console.WriteLine("MeldevioDirect stand-in listening on " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
