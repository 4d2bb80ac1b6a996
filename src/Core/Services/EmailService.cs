/*
 * Keeps the list of email entities in the ManagerBucket store: it creates one, removes one by
 * KeyName, and returns a page of them as JSON. setEmailModel must be called first, because every
 * operation reads its name, addresses and paging values from that stored model. Each operation
 * reloads the store with LoadData before reading, and persists it with SaveData when it changes
 * the list. Results come back in one reused ClientResponse, and any exception inside an operation
 * becomes an error response instead of propagating. The remaining inherited operations throw
 * NotSupportedException.
 */
using System;
using System.Linq;
using System.Net.Mail;
using Newtonsoft.Json;
using SettingsDriverCore.Core.Struct.Transient;
using CommonServiceCore.Model.Parameters;
using CommonServiceCore.Models.Response;
using SettingsDriverCore.Core.Commons;
using SettingsDriverCore.Models.Parameters;
using SettingsDriverCore.Models.Entities;
using Newtonsoft.Json.Linq;

namespace SettingsDriverCore.Core.Services
{
    public class EmailService : EmailServiceUow
    {
        private EmailModel emailModel;
        /// <summary>
        /// One instance is reused across calls; Criar and Inativar clear it first so earlier state
        /// does not carry into their result.
        /// </summary>
        private ClientResponse clientResponse;
        private DataDefense dataDefense;

        public EmailService()
        {
            this.clientResponse = new ClientResponse();
            this.dataDefense = new DataDefense();
            this.dataDefense.setConfiguration();
        }

        public override void setEmailModel(EmailModel emailModel)
        {
            this.emailModel = emailModel;
        }

        public override ClientResponse Criar()
        {
            try
            {
                this.clientResponse.clear();
                // A null, empty or whitespace-only KeyName stops the operation before the store is
                // touched.
                if (emailModel.KeyName == null || emailModel.KeyName.Trim().Length < 1)
                {
                    this.clientResponse.setErrorResponsePlain();
                    this.clientResponse.setMessage("Nome da entidade do email não informado!");
                    return clientResponse;
                }

                // Loading before the existence check makes the duplicate test run against freshly
                // loaded data. An existing KeyName ends the call without saving.
                ManagerBucket.LoadData();
                if (ManagerBucket.ExisteEmail(emailModel.KeyName))
                {
                    this.clientResponse.setErrorResponsePlain();
                    this.clientResponse.setMessage("A entidade do email já existe, use outro nome!");
                    return clientResponse;
                }
                
                EmailEntity emailEntity = new EmailEntity();
                emailEntity.FromEmail = emailModel.FromEmail;
                emailEntity.UsernameEmail = emailModel.UsernameEmail;
                emailEntity.KeyName = emailModel.KeyName;
                // Only FromEmail, UsernameEmail and KeyName are copied into the new entity.
                ManagerBucket.getData().Emails.Add(emailEntity);
                ManagerBucket.SaveData();

                this.clientResponse.setSuccessResponsePlain();
                this.clientResponse.setMessage("Entidade do email registrada com sucesso!");
                return clientResponse;
            }
            catch
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Erro na gravação da entidade do email!");
                return clientResponse;
            }
        }

        public override ClientResponse Inativar()
        {
            try
            {
                this.clientResponse.clear();
                if (emailModel.KeyName == null || emailModel.KeyName.Trim().Length < 1)
                {
                    this.clientResponse.setErrorResponsePlain();
                    this.clientResponse.setMessage("Nome da entidade do email não informado!");
                    return clientResponse;
                }

                ManagerBucket.LoadData();
                // Removing an unknown name is reported as an error, and nothing is saved.
                if (ManagerBucket.ExisteEmail(emailModel.KeyName) == false)
                {
                    this.clientResponse.setErrorResponsePlain();
                    this.clientResponse.setMessage("A entidade do email não existe!");
                    return clientResponse;
                }

                ManagerBucket.RemoveEmail(emailModel.KeyName);
                ManagerBucket.SaveData();

                this.clientResponse.setSuccessResponsePlain();
                this.clientResponse.setMessage("Entidade de email registrada com sucesso!");
                return clientResponse;
            }
            catch
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Erro na remoção da entidade do email!");
                return clientResponse;
            }
        }

        public override ClientResponse ListarTodos()
        {
            try
            {

                JArray arrayResponse = new JArray();
                ManagerBucket.LoadData();

                int results = ManagerBucket.getData().Emails.Count();
                // Integer division rounds the page count up: 25 entries with pageSize 10 give (24
                // / 10) + 1 = 3. With no entries, (-1 / 10) + 1 = 1, because C# truncates toward
                // zero. A pageSize of 0 throws here and ends in the catch below.
                int maxPage = (results - 1) / emailModel.pageSize + 1;

                // page is one-based: page 2 with pageSize 10 skips 10 entries and takes up to 10,
                // so over 25 entries it yields entries 11 to 20.
                var subQuery = ManagerBucket.getData().Emails.AsQueryable()
                .Skip(emailModel.pageSize * (emailModel.page - 1))
                .Take(emailModel.pageSize);

                JObject jsonResponse;
                foreach (var subQueryItem in subQuery)
                {
                    jsonResponse = new JObject();
                    jsonResponse.Add("KeyName", subQueryItem.KeyName);
                    jsonResponse.Add("UsernameEmail", subQueryItem.UsernameEmail);
                    jsonResponse.Add("FromEmail", subQueryItem.FromEmail);
                    
                    arrayResponse.Add(jsonResponse);
                }

                JObject jsonPagination = new JObject();
                jsonPagination.Add("dados", arrayResponse);
                jsonPagination.Add("page", emailModel.page);
                jsonPagination.Add("maxPage", maxPage);
                jsonPagination.Add("pageSize", emailModel.pageSize);
                jsonPagination.Add("maxResults", results);
                // results is the number of entries on this page and maxResults the total; for page
                // 3 of 25 entries with pageSize 10, these are 5 and 25.
                jsonPagination.Add("results", subQuery.Count());

                this.clientResponse.setSuccessResponse();
                this.clientResponse.setMessage("OK");
                this.clientResponse.setData(jsonPagination);

                return clientResponse;
            }
            catch
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Erro na listagem dos emails!");
                return clientResponse;
            }
        }

        /// <summary>
        /// This and the following overrides are not available for email entities. They throw
        /// NotSupportedException outside any try block, so the exception reaches the caller.
        /// </summary>
        public override ClientResponse Ativar()
        {
            throw new NotSupportedException();
        }

        public override ClientResponse CriarEmpty()
        {
            throw new NotSupportedException();
        }

        public override ClientResponse Editar()
        {
            throw new NotSupportedException();
        }

        public override ClientResponse Listar()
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
