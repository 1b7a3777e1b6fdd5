/*
 * Checks the photo upload end to end. Each test makes customer rows directly in MariaDB and posts
 * a multipart form, then looks at both the saved file and the stored address. It also checks that
 * bad ids and bad file names are refused without leaving a file behind.
 */
using MySqlConnector;
using System.Text.Json;
using Xunit;
using static ServiceTests.Service;

namespace ServiceTests
{
    public class UploadTests
    {
        static readonly string PhotoFolder = Path.Combine(Root, "src", "LAYOUT_PHOTO\\");
        /// <summary>
        /// The photo is 200,000 bytes running 0 to 255 over and over, so a byte-for-byte comparison
        /// catches truncated or reordered data.
        /// </summary>
        static readonly byte[] Photo = Enumerable.Range(0, 200000).Select(i => (byte)i).ToArray();

        static object OnCustomer(string sql, long id = 0)
        {
            using MySqlConnection connection = new MySqlConnection(MariaDb);
            connection.Open();
            using MySqlCommand command = new MySqlCommand(sql, connection);
            command.Parameters.AddWithValue("@id", id);
            return command.ExecuteScalar();
        }

        [Fact]
        public void Upload_Layout_Photo_saves_the_photo_and_stores_its_address()
        {
            long id = Convert.ToInt64(OnCustomer("INSERT INTO CUSTOMER (LAYOUT_IMG) VALUES (NULL) RETURNING CUSTOMER_DB_ID"));
            JsonElement answer = Upload(id.ToString(), Photo);
            Assert.Equal(Success, answer.Code());
            Assert.Equal("file uploaded successfully.", answer.Message());

            // The saved file is named from the customer id plus .jpg, not from the uploaded name
            // layout.jpg.
            Assert.Equal(Photo, File.ReadAllBytes(Path.Combine(PhotoFolder, id + ".jpg")));
            Assert.Equal("http://127.0.0.1:8080/LAYOUT_PHOTO/" + id + ".jpg", OnCustomer("SELECT LAYOUT_IMG FROM CUSTOMER WHERE CUSTOMER_DB_ID = @id", id));
        }

        [Fact]
        public void Upload_Layout_Photo_refuses_what_it_cannot_store()
        {
            string escape = Unique("escape");
            // A CUSTOMER_ID of ../name must fail, and no name.jpg may appear in src.
            JsonElement outside = Upload("../" + escape, Photo);
            Assert.Equal(Error, outside.Code());
            Assert.False(File.Exists(Path.Combine(Root, "src", escape + ".jpg")));

            JsonElement unknown = Upload("999999999", Photo);
            Assert.Equal(Error, unknown.Code());
            Assert.Equal("file Failed to Updated.", unknown.Message());

            long id = Convert.ToInt64(OnCustomer("INSERT INTO CUSTOMER (LAYOUT_IMG) VALUES (NULL) RETURNING CUSTOMER_DB_ID"));
            Assert.Equal(Error, Upload(id.ToString(), Photo, "layout.aspx").Code());
            Assert.False(File.Exists(Path.Combine(PhotoFolder, id + ".aspx")));
        }
    }
}
