/*
 * Manages login sessions as Redis entries: the session token is the key, and a non-blank stored
 * value marks the session as active. Each method opens the channel, does its work and closes it
 * again, so no connection is held between calls.
 */
using CommonServiceCore.Mechanics;
using System;

namespace SettingsDriverCore.Core.Commons
{
    public class UserSession
    {
        private RedisDriver redisDriver;

        public UserSession()
        {
            redisDriver = new RedisDriver();
        }

        public bool isLogged(string token)
        {
            redisDriver.openChannel();
            string keyResponse = redisDriver.load(token);
            redisDriver.closeChannel();
            // A missing key and a blank value are both treated as no session.
            return keyResponse != null && keyResponse.Trim().Length > 0;
        }

        public bool Renew(string token, int tempo)
        {
            bool logged = false;
            redisDriver.openChannel();
            string keyResponse = redisDriver.load(token);
            if (keyResponse != null && keyResponse.Trim().Length > 0)
            {
                // Removing and saving again rewrites the entry with a fresh lifetime of tempo. An
                // unknown token stays absent and yields false.
                redisDriver.remove(token);
                redisDriver.save(token, "Sincr0", tempo);
                logged = true;
            }
            redisDriver.closeChannel();
            return logged;
        }

        public bool Delete(string token)
        {
            bool logged = false;
            redisDriver.openChannel();
            string keyResponse = redisDriver.load(token);
            if (keyResponse != null && keyResponse.Trim().Length > 0)
            {
                redisDriver.remove(token);
                logged = true;
            }
            redisDriver.closeChannel();
            return logged;
        }

        public string New()
        {
            DataDefense dataDefense = new DataDefense();
            dataDefense.setConfiguration();
            string randomValue;
            redisDriver.openChannel();
            string keyExtended;
            string result;
            do
            {
                // 16 random bytes become a 32-character hex string. Its encrypted form is the
                // token, and the loop draws again while that token already has a stored value.
                randomValue = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(16));
                keyExtended = dataDefense.Encrypt(randomValue);
                result = redisDriver.load(keyExtended);
            } while (result != null && result.Trim().Length >= 1);
            redisDriver.save(keyExtended, randomValue, 3600);
            redisDriver.closeChannel();
            // The caller receives the encrypted key, not the raw random value stored under it.
            return keyExtended;
        }
    }
}
