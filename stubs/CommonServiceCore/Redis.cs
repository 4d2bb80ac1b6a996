// Stand-in for the maker's CommonServiceCore library, which no registry serves: a key-value channel to
// the Redis server that the subclass locates, handed on to StackExchange.Redis.
using System;
using StackExchange.Redis;

namespace CommonServiceCore.Core
{
    public abstract class Redis
    {
        protected string serverAdress;
        protected int serverPort;
        private ConnectionMultiplexer connection;

        protected Redis()
        {
            ServerLocation();
        }

        public abstract void ServerLocation();

        public void openChannel()
        {
            connection = ConnectionMultiplexer.Connect(serverAdress + ":" + serverPort);
        }

        /// <summary>
        /// The stored value, or null when the key is absent or not given.
        /// </summary>
        public string load(string key)
        {
            if (key == null)
            {
                return null;
            }
            return connection.GetDatabase().StringGet(key);
        }

        public void save(string key, string value, int seconds)
        {
            connection.GetDatabase().StringSet(key, value, TimeSpan.FromSeconds(seconds));
        }

        public void remove(string key)
        {
            connection.GetDatabase().KeyDelete(key);
        }

        public void closeChannel()
        {
            connection.Dispose();
            connection = null;
        }
    }
}
