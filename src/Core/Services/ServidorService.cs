/*
 * Keeps the list of server entities in the ManagerBucket store, each with a KeyName, a production
 * flag, and a production and a development address. setServidorModel must be called before any
 * operation, since creation, removal and listing all read from that stored model. Each operation
 * loads the store first and, when it changes the list, saves it afterwards; the result is written
 * into one reused ClientResponse. Exceptions within these operations become error responses, while
 * the unsupported inherited operations throw NotSupportedException to the caller.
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
    public class ServidorService : ServidorServiceUow
    {
        private ServidorModel servidorModel;
        private ClientResponse clientResponse;
        private DataDefense dataDefense;

        public ServidorService()
        {
            this.clientResponse = new ClientResponse();
            this.dataDefense = new DataDefense();
            this.dataDefense.setConfiguration();
        }

        public override ClientResponse Criar()
        {
            try
            {
                // Clearing the shared response keeps state from an earlier call out of this
                // result.
                this.clientResponse.clear();
                // A null, empty or whitespace-only KeyName is rejected before the store is loaded.
                if (servidorModel.KeyName == null || servidorModel.KeyName.Trim().Length < 1)
                {
                    this.clientResponse.setErrorResponsePlain();
                    this.clientResponse.setMessage("Nome da entidade do servidors não informado!");
                    return clientResponse;
                }

                // Loading first means the duplicate check and the append below both work on the
                // stored list. An existing KeyName ends the call without saving.
                ManagerBucket.LoadData();
                if (ManagerBucket.ExisteServidor(servidorModel.KeyName))
                {
                    this.clientResponse.setErrorResponsePlain();
                    this.clientResponse.setMessage("A entidade do servidors já existe, use outro nome!");
                    return clientResponse;
                }
                
                ServidorEntity servidorEntity = new ServidorEntity();
                // All four fields are copied as given; the addresses are stored without any checks
                // here.
                servidorEntity.isProduction = servidorModel.isProduction;
                servidorEntity.AddrProduction = servidorModel.AddrProduction;
                servidorEntity.AddrDesenvelopment = servidorModel.AddrDesenvelopment;
                servidorEntity.KeyName = servidorModel.KeyName;

                ManagerBucket.getData().Servidores.Add(servidorEntity);
                ManagerBucket.SaveData();

                this.clientResponse.setSuccessResponsePlain();
                this.clientResponse.setMessage("Entidade do servidor registrada com sucesso!");
                return clientResponse;
            }
            catch
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Erro na gravação da entidade do servidor!");
                return clientResponse;
            }
        }

        public override ClientResponse Inativar()
        {
            try
            {
                this.clientResponse.clear();
                if (servidorModel.KeyName == null || servidorModel.KeyName.Trim().Length < 1)
                {
                    this.clientResponse.setErrorResponsePlain();
                    this.clientResponse.setMessage("Nome da entidade do servidor não informado!");
                    return clientResponse;
                }

                ManagerBucket.LoadData();
                // An unknown KeyName gives an error response, and the store is left unchanged.
                if (ManagerBucket.ExisteServidor(servidorModel.KeyName) == false)
                {
                    this.clientResponse.setErrorResponsePlain();
                    this.clientResponse.setMessage("A entidade do servidor não existe!");
                    return clientResponse;
                }

                // Removal and save happen only after the name is confirmed to exist.
                ManagerBucket.RemoveServidor(servidorModel.KeyName);
                ManagerBucket.SaveData();

                this.clientResponse.setSuccessResponsePlain();
                this.clientResponse.setMessage("Entidade de servidor registrada com sucesso!");
                return clientResponse;
            }
            catch
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Erro na remoção da entidade do servidor!");
                return clientResponse;
            }
        }

        public override ClientResponse ListarTodos()
        {
            try
            {

                JArray arrayResponse = new JArray();
                ManagerBucket.LoadData();

                int results = ManagerBucket.getData().Servidores.Count();
                // Rounds up: 7 servers with pageSize 5 give (6 / 5) + 1 = 2 pages, and an empty
                // list gives (-1 / 5) + 1 = 1. A pageSize of 0 throws DivideByZeroException, which
                // the catch below reports as a listing error.
                int maxPage = (results - 1) / servidorModel.pageSize + 1;

                // Pages start at 1: page 2 with pageSize 5 skips 5 entries and takes at most 5, so
                // over 7 servers it returns 2.
                var subQuery = ManagerBucket.getData().Servidores.AsQueryable()
                .Skip(servidorModel.pageSize * (servidorModel.page - 1))
                .Take(servidorModel.pageSize);

                JObject jsonResponse;
                foreach (var subQueryItem in subQuery)
                {
                    jsonResponse = new JObject();
                    jsonResponse.Add("KeyName", subQueryItem.KeyName);
                    // The flag and both addresses are returned together; no address is selected
                    // here.
                    jsonResponse.Add("isProduction", subQueryItem.isProduction);
                    jsonResponse.Add("AddrProduction", subQueryItem.AddrProduction);
                    jsonResponse.Add("AddrDesenvelopment", subQueryItem.AddrDesenvelopment);

                    arrayResponse.Add(jsonResponse);
                }

                JObject jsonPagination = new JObject();
                jsonPagination.Add("dados", arrayResponse);
                jsonPagination.Add("page", servidorModel.page);
                jsonPagination.Add("maxPage", maxPage);
                jsonPagination.Add("pageSize", servidorModel.pageSize);
                jsonPagination.Add("maxResults", results);
                // Count runs over the paged query again and gives the size of this page (2 in the
                // example above), while maxResults holds the total (7).
                jsonPagination.Add("results", subQuery.Count());

                this.clientResponse.setSuccessResponse();
                this.clientResponse.setMessage("OK");
                this.clientResponse.setData(jsonPagination);

                return clientResponse;
            }
            catch
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Erro na listagem dos servidores!");
                return clientResponse;
            }
        }

        public override void setServidorModel(ServidorModel servidorModel)
        {
            this.servidorModel = servidorModel;
        }

        /// <summary>
        /// These inherited operations are not offered for servers; they throw outside any try
        /// block, so the exception reaches the caller.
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
