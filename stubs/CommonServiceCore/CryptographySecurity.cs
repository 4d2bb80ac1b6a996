// Stand-in for the maker's CommonServiceCore library, which no registry serves: the base of the
// service's DataDefense, holding the password and the members that DataDefense overrides.
using System.Collections.Generic;
using CommonServiceCore.Model;
using CommonServiceCore.Models.Response;
using Microsoft.AspNetCore.Http;

namespace CommonServiceCore.Mechanics
{
    public abstract class CryptographySecurity
    {
        protected string password;

        public abstract void setClientResponse(ClientResponse clientResponse);
        public abstract void setMiddleRouter(MiddleRouterUOW middleRouter);
        public abstract void setConfiguration();
        public abstract string Encrypt(string value);
        public abstract string Base64Encode(string value);
        public abstract string Decrypt(string value);
        public abstract ClientResponse SecurityMethod(HttpRequest request, string keyname, string token, string tag);
        public abstract ClientResponse SecurityMethodFull(HttpRequest request, List<string> keyname, string token, string tag);
    }
}
