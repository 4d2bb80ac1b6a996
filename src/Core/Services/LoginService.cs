/*
 * Handles login, session renewal and logout. Ativar checks the name and password in loginModel
 * against an encrypted credential file in the ManagerBucket folder, and on a match returns a new
 * session token from UserSession. Editar and Inativar use tokenModel to extend or end that
 * session. setLoginModel must be called before Ativar, and setTokenModel before Editar or
 * Inativar, since these operations read only those stored models. Exceptions inside these three
 * operations become error responses; the other inherited operations throw NotSupportedException.
 */
using System;
using System.Net.Mail;
using Newtonsoft.Json;
using SettingsDriverCore.Core.Struct.Transient;
using CommonServiceCore.Model.Parameters;
using CommonServiceCore.Models.Response;
using CommonServiceCore.Mechanics;
using CommonServiceCore.Security;
using CommonServiceCore.Model;
using SettingsDriverCore.Core.Commons;
using SettingsDriverCore.Models.Parameters;
using SettingsDriverCore.Models.Entities;
using Newtonsoft.Json.Linq;

namespace SettingsDriverCore.Core.Services
{
    public class LoginService : LoginServiceUow
    {
        private ClientResponse clientResponse;
        /// <summary>
        /// Configured in the constructor so Ativar can encrypt and decrypt the credential file with
        /// the configured password.
        /// </summary>
        private DataDefense dataDefense;

        private LoginModel loginModel;
        private TokenModel tokenModel;
        private UserSession userSession;

        public LoginService()
        {
            this.clientResponse = new ClientResponse();
            this.dataDefense = new DataDefense();
            this.dataDefense.setConfiguration();

            this.userSession = new UserSession();
        }

        public override ClientResponse Ativar()
        {
            try
            {
                this.clientResponse.clear();

                string ficheiro;

                // When no credential file exists yet, this request's name and password are
                // serialized to JSON, encrypted and written as the credentials. The first call
                // therefore defines the login that later calls must match.
                if (!System.IO.File.Exists(ManagerBucket.pathManagerBucketFile() + @"LoginPasswordInternal.dll"))
                {
                    JObject credentialInternal = new JObject();
                    credentialInternal.Add(@"nome", loginModel.nome);
                    credentialInternal.Add(@"senha", loginModel.senha);
                    string fullfile = dataDefense.Encrypt(Newtonsoft.Json.JsonConvert.SerializeObject(credentialInternal));
                    System.IO.File.WriteAllText(ManagerBucket.pathManagerBucketFile() + @"LoginPasswordInternal.dll", fullfile);
                }

                // The file is always read back and decrypted, so a freshly written file is checked
                // against the same request and passes.
                ficheiro = System.IO.File.ReadAllText(ManagerBucket.pathManagerBucketFile() + @"LoginPasswordInternal.dll");
                ficheiro = dataDefense.Decrypt(ficheiro);
                var jsonObject = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(ficheiro);

                // Name and password are compared separately with ordinal, case-sensitive equality,
                // giving a distinct message for each failure. If a field is missing, GetValue
                // returns null, and the resulting exception ends in the catch block.
                if (!jsonObject.GetValue(@"nome").ToString().Equals(loginModel.nome))
                {
                    this.clientResponse.setMessage("Usuário desconhecido!");
                    this.clientResponse.setErrorResponsePlain();
                    return clientResponse;
                }

                if (!jsonObject.GetValue(@"senha").ToString().Equals(loginModel.senha))
                {
                    this.clientResponse.setMessage("Senha não reconhecida!");
                    this.clientResponse.setErrorResponsePlain();
                    return clientResponse;
                }

                // The token returned by UserSession.New becomes the response data; it is the value
                // later passed back as tokenModel.token.
                this.clientResponse.setData(userSession.New());
                this.clientResponse.setSuccessResponse();
                this.clientResponse.setMessage("OK");
                return this.clientResponse;
            }
            catch
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Erro na criação do token!");
                return clientResponse;
            }
        }

        public override ClientResponse Editar()
        {
            try
            {
                this.clientResponse.clear();
                // Renews with 3600, the same lifetime New gives a fresh session. The success reply
                // set next is replaced by an error when the token had no session.
                bool sessaoRenovada = userSession.Renew(tokenModel.token, 3600);
                this.clientResponse.setSuccessResponsePlain();
                this.clientResponse.setMessage("OK");
                if(sessaoRenovada == false)
                {
                    this.clientResponse.setErrorResponsePlain();
                    this.clientResponse.setMessage("Sessão inexistente, por favor realize o login!");
                }
                return clientResponse;
            }
            catch
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Erro ao sincronzar o token!");
                return clientResponse;
            }
        }

        public override ClientResponse Inativar()
        {
            try
            {
                this.clientResponse.clear();
                // The result of Delete is ignored, so logging out an unknown token still answers
                // OK.
                userSession.Delete(tokenModel.token);
                this.clientResponse.setSuccessResponsePlain();
                this.clientResponse.setMessage("OK");
                return this.clientResponse;
            }
            catch
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Erro na liberação do token!");
                return clientResponse;
            }
        }

        public override void setLoginModel(LoginModel loginModel)
        {
            this.loginModel = loginModel;
        }

        public override void setTokenModel(TokenModel tokenModel)
        {
            this.tokenModel = tokenModel;
        }

        /// <summary>
        /// Creating, listing and the register and table models are not used for login; these
        /// overrides throw NotSupportedException outside any try block.
        /// </summary>
        public override ClientResponse Criar()
        {
            throw new NotSupportedException();
        }

        public override ClientResponse CriarEmpty()
        {
            throw new NotSupportedException();
        }

        public override ClientResponse Listar()
        {
            throw new NotSupportedException();
        }

        public override ClientResponse ListarTodos()
        {
            throw new NotSupportedException();
        }

        public override ClientResponse checkRegisterRequestModel()
        {
            throw new NotSupportedException();
        }

        public override ClientResponse checkTableViewModel()
        {
            throw new NotSupportedException();
        }

        public override void setRegisterRequestModel(RegisterRequestModel parametrosRegisterRequestModel)
        {
            throw new NotSupportedException();
        }

        public override void setTableViewModel(TableViewModel parametrosTableViewModel)
        {
            throw new NotSupportedException();
        }
    }
}
