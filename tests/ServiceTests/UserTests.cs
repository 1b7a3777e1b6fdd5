/*
 * Checks the user operations end to end through the running service. Each test starts from a user
 * that NewUser adds and logs in, then asserts on the outcome code, the message and the fields of
 * the JSON answers. Several tests read the user back with Get_User to see that a change was
 * stored. The password tests also log in, to see which password is in force.
 */
using System.Text.Json;
using Xunit;
using static ServiceTests.Service;

namespace ServiceTests
{
    public class UserTests
    {
        [Fact]
        public void Insert_User_adds_a_user_once()
        {
            Dictionary<string, string> user = NewUser();
            Assert.Equal(user["NAME"], Get("Get_User?USER_ID=" + user["USER_ID"]).Field("NAME"));

            // Only the username is new, so the refusal must come from the repeated name, email or
            // mobile.
            user["USERNAME"] = Unique("other");
            JsonElement again = Post("Insert_User", user);
            Assert.Equal(DataConflict, again.Code());
            Assert.Equal("User already in the system.", again.Message());
        }

        [Fact]
        public void User_login_takes_the_mobile_and_password_and_refuses_a_wrong_password()
        {
            Dictionary<string, string> user = NewUser();
            JsonElement login = Post("User_login", new { MOBILE = user["MOBILE"], PASSWORD = user["PASSWORD"] });
            Assert.Equal(Success, login.Code());
            Assert.Equal(user["EMAIL"], login.Field("EMAIL"));
            Assert.Equal("ACTIVE", login.Field("STATUS"));

            Assert.Equal(DataConflict, Post("User_login", new { MOBILE = user["MOBILE"], PASSWORD = "wrong" }).Code());
        }

        [Fact]
        public void Update_User_changes_the_user()
        {
            Dictionary<string, string> user = NewUser();
            user["NAME"] = Unique("Renamed");
            user["ROLE_ID"] = "3";
            // NewUser's values have no STATUS, so one is added for the update.
            user["STATUS"] = "ACTIVE";
            Assert.Equal(Success, Post("Update_User", user).Code());

            JsonElement listed = Get("Get_User?USER_ID=" + user["USER_ID"]);
            Assert.Equal(user["NAME"], listed.Field("NAME"));
            Assert.Equal("3", listed.Field("ROLE_ID"));
        }

        [Fact]
        public void Get_User_lists_the_user_by_id_and_status()
        {
            Dictionary<string, string> user = NewUser();
            JsonElement listed = Get("Get_User?USER_ID=" + user["USER_ID"] + "&STATUS=ACTIVE");
            Assert.Equal(Success, listed.Code());
            Assert.Equal(1, listed.GetProperty("data").GetArrayLength());
            Assert.Equal(user["USERNAME"], listed.Field("USERNAME"));
            // The listed user must not carry its password back to the caller.
            Assert.False(listed.GetProperty("data")[0].TryGetProperty("PASSWORD", out _));

            // The same id with the other status must find nothing, and the service reports that as
            // a conflict.
            Assert.Equal(DataConflict, Get("Get_User?USER_ID=" + user["USER_ID"] + "&STATUS=INACTIVE").Code());
        }

        [Fact]
        public void Deleted_User_deletes_and_reactivates()
        {
            Dictionary<string, string> user = NewUser();
            Assert.Equal(Success, Get("Deleted_User?USER_ID=" + user["USER_ID"] + "&STATUS=INACTIVE&ACTION=DELETE").Code());
            JsonElement listed = Get("Get_User?USER_ID=" + user["USER_ID"]);
            // DELETE marks the user deleted and sets the given status rather than removing the
            // row, since Get_User still finds it.
            Assert.Equal("1", listed.Field("DELETED"));
            Assert.Equal("INACTIVE", listed.Field("STATUS"));

            Assert.Equal(Success, Get("Deleted_User?USER_ID=" + user["USER_ID"] + "&STATUS=ACTIVE&ACTION=ACTIVE").Code());
            Assert.Equal("0", Get("Get_User?USER_ID=" + user["USER_ID"]).Field("DELETED"));
        }

        [Fact]
        public void Change_Password_needs_the_old_password()
        {
            Dictionary<string, string> user = NewUser();
            Assert.Equal(DataConflict, Post("Change_Password", new { USER_ID = user["USER_ID"], PASSWORD = "wrong", NEW_PASSWORD = "new-pw" }).Code());
            Assert.Equal(Success, Post("Change_Password", new { USER_ID = user["USER_ID"], PASSWORD = user["PASSWORD"], NEW_PASSWORD = "new-pw" }).Code());

            Assert.Equal(Success, Post("User_login", new { MOBILE = user["MOBILE"], PASSWORD = "new-pw" }).Code());
            // After the change, only the new password logs in.
            Assert.Equal(DataConflict, Post("User_login", new { MOBILE = user["MOBILE"], PASSWORD = user["PASSWORD"] }).Code());
        }

        [Fact]
        public void Forgot_Password_mails_the_password_to_the_users_email()
        {
            Dictionary<string, string> user = NewUser();
            Assert.Equal(Success, Post("Forgot_Password", new { USERNAME = user["USERNAME"] }).Code());

            // Mails are read from the .eml files in .run/mail. Single on the To line needs exactly
            // one mail sent to the user's fresh address.
            string mail = Directory.GetFiles(Path.Combine(Root, ".run", "mail"), "*.eml").Select(File.ReadAllText)
                .Single(text => text.Contains("To: " + user["EMAIL"]));
            Assert.Contains("Hello " + user["NAME"], mail);
            // The mail gives the mobile number as the username and the password in plain text.
            Assert.Contains("Username : " + user["MOBILE"], mail);
            Assert.Contains("Password : " + user["PASSWORD"], mail);
        }

        [Fact]
        public void Forgot_Password_refuses_an_unknown_username()
        {
            JsonElement answer = Post("Forgot_Password", new { USERNAME = Unique("nobody") });
            Assert.Equal(DataConflict, answer.Code());
            Assert.Equal("In-valid user id !!", answer.Message());
        }
    }
}
