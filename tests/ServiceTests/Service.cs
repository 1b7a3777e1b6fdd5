/*
 * Helpers that the tests share to drive the running service over HTTP and read its JSON answers.
 * Post, Get and Upload each send a request and fail the test unless the HTTP status is a success.
 * The extension methods then pick the outcome code, the message or a data field out of the answer,
 * so outcomes such as a conflict are read from CODE, not from the HTTP status.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Xunit;

namespace ServiceTests
{
    // Calls the started service over HTTP, as a caller would (start.sh brings it up).
    public static class Service
    {
        /// <summary>
        /// These are compared with response[0].CODE, which Code reads with GetString, so the
        /// service must send it as a string.
        /// </summary>
        public const string Success = "200", DataConflict = "409", Error = "500";
        /// <summary>
        /// This is five folders up from the test binaries, which is the folder that holds src and
        /// .run.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
        public const string MariaDb = "Server=127.0.0.1;Port=3307;User ID=backend;Password=backend;Database=BACK_END";
        static readonly HttpClient Http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/Service1.svc/") };

        /// <summary>
        /// JsonSerializerOptions.Default keeps property names as written, such as MOBILE. Without
        /// options, PostAsJsonAsync uses the web defaults, which would send mobile.
        /// </summary>
        public static JsonElement Post(string operation, object body) => Read(Http.PostAsJsonAsync(operation, body, JsonSerializerOptions.Default).Result);

        public static JsonElement Get(string operationAndQuery) => Read(Http.GetAsync(operationAndQuery).Result);

        public static JsonElement Upload(string customerId, byte[] photo, string fileName = "layout.jpg")
        {
            MultipartFormDataContent form = new MultipartFormDataContent();
            form.Add(new StringContent(customerId), "CUSTOMER_ID");
            form.Add(new ByteArrayContent(photo), "LAYOUT_PHOTO_PATH", fileName);
            return Read(Http.PostAsync("Upload_Layout_Photo", form).Result);
        }

        static JsonElement Read(HttpResponseMessage response)
        {
            Assert.True(response.IsSuccessStatusCode, response.ToString());
            return JsonDocument.Parse(response.Content.ReadAsStringAsync().Result).RootElement;
        }

        public static string Code(this JsonElement answer) => answer.GetProperty("response")[0].GetProperty("CODE").GetString();

        public static string Message(this JsonElement answer) => answer.GetProperty("response")[0].GetProperty("MESSAGE").GetString();

        /// <summary>
        /// Field reads a data row's field with GetString, so it throws if the service sends that
        /// field as a number.
        /// </summary>
        public static string Field(this JsonElement answer, string name, int row = 0) => answer.GetProperty("data")[row].GetProperty(name).GetString();

        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);

        // Adds a user with fresh values and logs it in; returns what it was added with, and its USER_ID.
        public static Dictionary<string, string> NewUser()
        {
            // This gives a 10-digit number starting with 9. The upper bound is exclusive, so the
            // last nine digits range from 100000000 to 999999998.
            string mobile = "9" + Random.Shared.NextInt64(100000000, 999999999);
            Dictionary<string, string> user = new Dictionary<string, string>
            {
                ["NAME"] = Unique("Name"), ["EMAIL"] = Unique("mail") + "@example.com", ["MOBILE"] = mobile,
                ["USERNAME"] = Unique("user"), ["PASSWORD"] = Unique("pw"), ["ROLE_ID"] = "2"
            };
            Assert.Equal(Success, Post("Insert_User", user).Code());
            user["USER_ID"] = Post("User_login", new { MOBILE = mobile, PASSWORD = user["PASSWORD"] }).Field("USER_ID");
            return user;
        }
    }
}
