// Stand-in for the maker's CommonServiceCore library, which no registry serves: the contract that
// DataDefense.SecurityMethodFull calls. No route reaches it, so nothing implements it here.
using System.Collections.Generic;
using CommonServiceCore.Models.Response;
using Microsoft.AspNetCore.Http;

namespace CommonServiceCore.Model
{
    public abstract class MiddleRouterUOW
    {
        public abstract void setHttpRequest(HttpRequest request);
        public abstract void setTag(string tag);
        public abstract void setToken(string token);
        public abstract ClientResponse VerificarSeguranca();
        public abstract ClientResponse setLoginDataFull();
        public abstract ClientResponse isAuthorizedArray(List<string> keyNames);
    }
}
