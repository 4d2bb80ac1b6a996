/*
 * Points the inherited Redis client at a server on the local loopback address, port 6379, the
 * standard Redis port.
 */
using CommonServiceCore.Core;

namespace SettingsDriverCore.Core.Commons
{
    public class RedisDriver : Redis
    {
        public RedisDriver() : base()
        {
        }

        public override void ServerLocation()
        {
            serverAdress = "127.0.0.1";
            this.serverPort = 6379;
        }
    }
}
