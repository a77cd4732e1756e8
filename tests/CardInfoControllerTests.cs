/*
 * Exercises the card API end to end in memory: the client sends requests straight into an
 * HttpServer built with the same route setup as the host, with no listener involved. Plain calls
 * post JSON and read back a JSON reply, while online calls wrap the data in the encrypted, signed
 * envelope and then unwrap the reply and verify its signature.
 */
using System.Net.Http;
using System.Text;
using System.Web.Http;
using MedicalManage.Common.Encryption;
using MedicalManage.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

public class CardInfoControllerTests
{
    private static readonly HttpClient client = CreateClient();

    private static HttpClient CreateClient()
    {
        var config = new HttpConfiguration();
        WebApiConfig.Register(config);
        return new HttpClient(new HttpServer(config));
    }

    /// <summary>
    /// Blocks on the result and parses the body as a JSON object, so a reply that is not a JSON
    /// object throws here.
    /// </summary>
    private static JObject Post(string action, object body)
    {
        var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
        return JObject.Parse(client.PostAsync("http://localhost/api/CardInfo/" + action, content).Result.Content.ReadAsStringAsync().Result);
    }

    private static bool Success(string action, object body)
    {
        return (bool)Post(action, body)["IsSuccess"];
    }

    private static JObject PostSigned(string action, object data, string sign = null)
    {
        // The data is signed with the fixed timestamp "1"; passing sign replaces the computed
        // signature, which is how the refusal test sends a bad one.
        var reply = Post(action, new { encryptData = new SM4Util().Encrypt_ECB(JsonConvert.SerializeObject(data)), timestamp = "1", sign = sign ?? SignatureHelper.GetSignatureInfo(data, "1") });
        // Replies to signed calls, refusals included, come back encrypted and signed, so the reply
        // is decrypted and its signature is checked against the decrypted JSON before it is used.
        var json = JObject.Parse(new SM4Util().Decrypt_ECB((string)reply["encryptData"]));
        Assert.Equal(SignatureHelper.GetSignatureInfo(json, (string)reply["timestamp"]), (string)reply["sign"]);
        return json;
    }

    /// <summary>
    /// Gets a fresh card number for terminal T1 and opens a record for it, so each test works on
    /// its own card.
    /// </summary>
    private static string NewCardNo()
    {
        var cardNo = (string)Post("creat-card-no", new { TerminalCode = "T1" })["CardNo"];
        Assert.True(Success("creat-card-info", new { CardNo = cardNo, PatientName = "张三", PatientIDCardNo = "ID" + cardNo }));
        return cardNo;
    }

    [Fact]
    public void TerminalJobs()
    {
        var cardNo = NewCardNo();
        // One anonymous object carries every field the terminal calls need; Json.NET ignores
        // members that a call's input type lacks, so each call binds only its own fields.
        var card = new { CardNo = cardNo, PatientName = "张三", PatientIDCardNo = "ID" + cardNo, Password = "2", BankCardNo = "6222", TerminalCode = "T1", Amount = 5m };
        Assert.True(Success("update-card-info", card));
        Assert.Equal(cardNo, (string)Post("check-user-have-card", card)["Data"][0]["CardNo"]);
        Assert.True(Success("check-card-password", card));
        Assert.True(Success("bind-bank-card", card));
        Assert.True(Success("unbind-bank-card", card));
        Assert.True(Success("pre-payment", card));
        Assert.Equal(5m, (decimal)Post("query-prepayment-record", card)["Data"][0]["Amount"]);
    }

    [Fact]
    public void OnlineJobs()
    {
        var user = new { UserId = "u1", CardNo = NewCardNo(), PatientName = "张三" };
        Assert.True((bool)PostSigned("online-bind-card-info", user)["IsSuccess"]);
        Assert.True(Success("online-set-default-cardinfo", user));
        Assert.Equal(user.CardNo, (string)Post("online-query-card-info", user)["CardNos"][0]);
        Assert.Equal("张三", (string)PostSigned("online-query-person-info", new { user.UserId })["PatientName"]);
        Assert.True(Success("online-unbind-card-info", user));
    }

    [Fact]
    public void InvalidModelAndWrongSignAreRefused()
    {
        // The empty CardNo fails Required and the missing Amount stays 0 and fails Range, so the
        // two messages come back joined by a semicolon.
        Assert.Equal("The CardNo field is required.;The field Amount must be between 0.01 and 1.79769313486232E+308.", (string)Post("pre-payment", new { CardNo = "" })["Message"]);
        Assert.Equal("验签未成功！", (string)PostSigned("online-query-person-info", new { UserId = "u1" }, "WRONG")["Message"]);
    }

    //期望值由独立的SM4/MD5客户端算出
    [Fact]
    public void EncryptionAndSignatureMatchOutsideClient()
    {
        // The text {"UserId":"u1"} is 15 bytes, so PKCS7 pads it to one 16-byte block, which
        // Base64 writes as 24 characters ending in ==.
        Assert.Equal("KqOPtrZDpsf2IZmPvqAfxA==", new SM4Util().Encrypt_ECB("{\"UserId\":\"u1\"}"));
        Assert.Equal("8DAD4BA7A69F4F1F55B5AA4C1715630C", SignatureHelper.GetSignatureInfo(new { a = "1", B = "张" }, "1"));
    }
}
