/*
 * Supplies the project's CryptographySecurity implementation: a password used by Encrypt and
 * Decrypt, a Base64 helper, and a request security check. setConfiguration must run before Encrypt
 * or Decrypt, since it sets the password those calls pass to Cryptography. setMiddleRouter must be
 * called before either security method, because both drive the router's checks in a fixed
 * sequence.
 */
using CommonServiceCore.Model;
using CommonServiceCore.Mechanics;
using CommonServiceCore.Models.Response;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SettingsDriverCore.Core.Commons
{
    public class DataDefense : CryptographySecurity
    {
        private MiddleRouterUOW middleRouter;
        private ClientResponse clientResponse;

        public override void setClientResponse(ClientResponse clientResponse)
        {
            this.clientResponse = clientResponse;
        }

        public override void setMiddleRouter(MiddleRouterUOW middleRouter)
        {
            this.middleRouter = middleRouter;
        }

        /// <summary>
        /// Callers such as UserSession and the services call this right after construction; it
        /// writes the inherited password field.
        /// </summary>
        public override void setConfiguration()
        {
            this.password = @"YOUR_ENCRYPTION_PASSWORD";
        }

        public override string Encrypt(string value)
        {
            return Cryptography.Encrypt(value, password);
        }

        public override string Base64Encode(string value)
        {
            return Cryptography.Base64Encode(value);
        }

        public override string Decrypt(string value)
        {
            return Cryptography.Decrypt(value, password);
        }

        /// <summary>
        /// Wraps the single key name in a one-element list, so both entry points share the same
        /// check sequence.
        /// </summary>
        public override ClientResponse SecurityMethod(HttpRequest request, string keyname, string token, string tag)
        {
            List<string> keyNames = new List<string>();
            keyNames.Add(keyname);
            return SecurityMethodFull(request, keyNames, token, tag);
        }

        public override ClientResponse SecurityMethodFull(HttpRequest request, List<string> keyname, string token, string tag)
        {
            middleRouter.setHttpRequest(request);
            middleRouter.setTag(tag);
            middleRouter.setToken(token);

            // Checks run in order: request security, then loading login data, then authorization
            // for the key names. The first error response is returned unchanged and the later
            // steps are skipped.
            this.clientResponse = middleRouter.VerificarSeguranca();
            if (clientResponse.isErrorMessage())
            {
                return clientResponse;
            }
            this.clientResponse = middleRouter.setLoginDataFull();
            if (clientResponse.isErrorMessage())
            {
                return clientResponse;
            }
            this.clientResponse = middleRouter.isAuthorizedArray(keyname);
            if (clientResponse.isErrorMessage())
            {
                return clientResponse;
            }

            // Only when all three checks pass is the last router response turned into a plain
            // success with message OK.
            this.clientResponse.setSuccessResponsePlain();
            this.clientResponse.setMessage("OK");
            return clientResponse;
        }
    }
}
