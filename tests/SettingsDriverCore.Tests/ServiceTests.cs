/*
 * Drives the whole program through WebApplicationFactory's in-memory client, posting JSON bodies
 * and reading each reply as a JObject. Before every test the constructor removes the data file and
 * the stored credentials, so Login must still be accepted on an empty credential folder. Post,
 * AssertError and Login are the shared steps, and routes are expected to answer with HTTP success
 * even when they refuse, signalling refusal through success false and a message. One theory runs
 * the same create, duplicate, list, update, remove and paging sequence for each of the five entry
 * kinds.
 */
using System.Text;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;
using SettingsDriverCore.Core.Commons;
using Xunit;

namespace SettingsDriverCore.Tests;

/// <summary>
/// Calls the routes over HTTP on the program as it starts, with the real Redis server and the data file.
/// The tests share both, so they run one after another in this class.
/// </summary>
public class ServiceTests : IClassFixture<WebApplicationFactory<Program>>
{
    /// <summary>
    /// Reply message for any entry route called with a token that is not a live session.
    /// </summary>
    private const string loginRefused = "Essa operação necessita de login!";
    private readonly HttpClient client;

    /// <summary>
    /// xUnit builds a new instance for each test while the factory fixture is shared, so this
    /// cleanup runs before every test against the same running program.
    /// </summary>
    public ServiceTests(WebApplicationFactory<Program> factory)
    {
        // Each test starts from an empty data folder: no data file and no stored credentials.
        File.Delete(ManagerBucket.pathManagerBucketFile() + "ManagerBucket.json");
        // File.Delete does nothing when the file is absent, so the first test needs no extra
        // setup.
        File.Delete(ManagerBucket.pathManagerBucketFile() + "LoginPasswordInternal.dll");
        client = factory.CreateClient();
    }

    private JObject Post(string route, JObject body)
    {
        var content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");
        var response = client.PostAsync(route, content).Result;
        // Refusals arrive as HTTP success with success false, so a failing status here means the
        // route itself broke.
        response.EnsureSuccessStatusCode();
        return JObject.Parse(response.Content.ReadAsStringAsync().Result);
    }

    private static void AssertError(JObject reply, string message)
    {
        Assert.False((bool)reply["success"]);
        Assert.Equal(message, (string)reply["message"]);
    }

    private string Login()
    {
        // The credentials were deleted in the constructor, yet this pair must be accepted; data
        // holds the session token that the other routes take.
        var reply = Post("/usuario_login", new JObject { ["nome"] = "admin", ["senha"] = "s3nha" });
        Assert.True((bool)reply["success"], (string)reply["message"]);
        return (string)reply["data"];
    }

    [Fact]
    public void RootPageIsServed()
    {
        var response = client.GetAsync("/").Result;

        response.EnsureSuccessStatusCode();
        Assert.Contains("<h1>SettingsDriverCore</h1>", response.Content.ReadAsStringAsync().Result);
    }

    [Fact]
    public void SessionLogsInRenewsAndLogsOut()
    {
        string token = Login();
        // The credential file lives in the same folder as the data file and must not contain the
        // password as plain text.
        string stored = File.ReadAllText(ManagerBucket.pathManagerBucketFile() + "LoginPasswordInternal.dll");
        Assert.DoesNotContain("s3nha", stored);

        // An unknown name and a wrong password are separate refusals, each with its own message.
        AssertError(Post("/usuario_login", new JObject { ["nome"] = "outro", ["senha"] = "s3nha" }), "Usuário desconhecido!");
        AssertError(Post("/usuario_login", new JObject { ["nome"] = "admin", ["senha"] = "errada" }), "Senha não reconhecida!");

        var renewed = Post("/usuario_sincronizar", new JObject { ["token"] = token });
        Assert.True((bool)renewed["success"]);
        Assert.Equal("OK", (string)renewed["message"]);
        // A token that was never issued gets the same refusal as one that has been logged out.
        AssertError(Post("/usuario_sincronizar", new JObject { ["token"] = "desconhecido" }), "Sessão inexistente, por favor realize o login!");

        // After logout the token fails both renewal and an entry route, the latter with
        // loginRefused.
        Assert.True((bool)Post("/usuario_logout", new JObject { ["token"] = token })["success"]);
        AssertError(Post("/usuario_sincronizar", new JObject { ["token"] = token }), "Sessão inexistente, por favor realize o login!");
        AssertError(Post("/aplicativo_listartodos", new JObject { ["token"] = token, ["page"] = 1, ["pageSize"] = 5 }), loginRefused);
    }

    [Theory]
    [InlineData("aplicativo", """{"isCorsEnabled":true,"AddrCors":"http://cors","isAutoCreateUserEnabled":true}""",
        "A entidade do aplicativo já existe, use outro nome!", "A entidade do aplicativo não existe!")]
    [InlineData("arquivos", """{"Name":"config","Path":"/etc/app"}""",
        "A entidade do recurso já existe, use outro nome!", "A entidade do aplicativo não existe!")]
    [InlineData("bancodados", """{"HostDB":"db","PortDB":5432,"PoolingDB":true,"DBName":"base","DBUser":"user","DBPassword":"segredo"}""",
        "A entidade do banco de dados já existe, use outro nome!", "A entidade do banco de dados não existe!")]
    [InlineData("email", """{"FromEmail":"a@b.c","UsernameEmail":"conta"}""",
        "A entidade do email já existe, use outro nome!", "A entidade do email não existe!")]
    [InlineData("servidor", """{"isProduction":true,"AddrProduction":"http://prod","AddrDesenvelopment":"http://dev"}""",
        "A entidade do servidors já existe, use outro nome!", "A entidade do servidor não existe!")]
    public void EntriesAreCreatedListedUpdatedAndRemoved(string prefix, string fields, string duplicate, string missing)
    {
        string token = Login();
        // Appends suffix only to string fields, so numbers and booleans stay fixed; with "-novo",
        // Path "/etc/app" becomes "/etc/app-novo" while PortDB stays 5432.
        JObject Entry(string keyName, string suffix = "")
        {
            var body = JObject.Parse(fields);
            foreach (var field in body.Properties().Where(field => field.Value.Type == JTokenType.String))
            {
                field.Value = (string)field.Value + suffix;
            }
            // Set after the suffix loop, so token and KeyName are never suffixed and an update
            // targets the same key.
            body["token"] = token;
            body["KeyName"] = keyName;
            return body;
        }
        JObject List(int page, int pageSize) =>
            Post($"/{prefix}_listartodos", new JObject { ["token"] = token, ["page"] = page, ["pageSize"] = pageSize });
        void AssertListed(JObject entry)
        {
            // With one stored entry and a pageSize of 5, maxPage, maxResults and results must all
            // be 1.
            var data = List(1, 5)["data"];
            Assert.Equal(1, (int)data["maxPage"]);
            Assert.Equal(1, (int)data["maxResults"]);
            Assert.Equal(1, (int)data["results"]);
            var item = (JObject)data["dados"].Single();
            // Checked for every kind, not only bancodados, since no listed item may carry
            // DBPassword.
            Assert.Null(item["DBPassword"]);
            // KeyName is compared too, so the listing must echo the key exactly as it was sent.
            foreach (var field in entry.Properties().Where(field => field.Name is not "token" and not "DBPassword"))
            {
                Assert.Equal(field.Value, item[field.Name]);
            }
        }

        var anonymous = Entry("chave");
        anonymous["token"] = "desconhecido";
        AssertError(Post($"/{prefix}_criar", anonymous), loginRefused);
        // A KeyName made only of spaces counts as not given.
        AssertError(Post($"/{prefix}_criar", Entry("  ")), "Nome da chave não informado!");

        Assert.True((bool)Post($"/{prefix}_criar", Entry("chave"))["success"]);
        // A second create with the same key is refused with the row's duplicate message.
        AssertError(Post($"/{prefix}_criar", Entry("chave")), duplicate);
        AssertListed(Entry("chave"));

        // Updating by the same key replaces the fields in place, so the listing still shows
        // exactly one entry.
        Assert.True((bool)Post($"/{prefix}_atualizar", Entry("chave", "-novo"))["success"]);
        AssertListed(Entry("chave", "-novo"));

        // Removal needs only a matching KeyName; the other fields in the body are ignored by the
        // assertion that follows.
        Assert.True((bool)Post($"/{prefix}_remover", Entry("chave"))["success"]);
        AssertError(Post($"/{prefix}_remover", Entry("chave")), missing);

        // Ten entries fill two pages of five exactly; a page size of zero is the listing's own error.
        for (int i = 0; i < 10; i++)
        {
            // Replies are not checked; the earlier entry was removed, so keys chave0 to chave9
            // leave exactly ten entries.
            Post($"/{prefix}_criar", Entry("chave" + i));
        }
        // Page 2 with size 5 over ten entries: maxPage is 10 / 5 = 2, maxResults counts all ten,
        // and results counts the five on this page.
        var full = List(2, 5)["data"];
        Assert.Equal(2, (int)full["maxPage"]);
        Assert.Equal(10, (int)full["maxResults"]);
        Assert.Equal(5, (int)full["results"]);
        Assert.False((bool)List(1, 0)["success"]);
    }
}
