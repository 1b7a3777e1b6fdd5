/*
 * Implements the service operations: saving a customer layout image and recording its path, user
 * login, creation, update, status change, listing, password change and password mail, plus state
 * and city lookups. Each operation reads the DATABASE_DB connection string and calls a stored
 * procedure (USP_CUSTOMER_key, USP_USER or USP_STATE_CITY_MANAGEMENT) with a @TYPE or @type value
 * that names the action. It then fills a DataSet and maps the first table into a result wrapper.
 * The write and lookup actions report their outcome in a first-row data column, where "1" means
 * success. Each wrapper's response list carries a CODE read from the success, error or
 * dataconflict app setting, and nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Mail;
using WcfService1.MODEL;
using WcfService1.Helper;
using System.Web.Configuration;
using WcfService1.Model;
using HttpMultipartParser;

namespace WcfService1
{
    /// <summary>
    /// Holds no fields, so every operation builds its own connection, command and result objects,
    /// and calls do not depend on one another.
    /// </summary>
    public class Service1 : IService1
    {
        /// <summary>
        /// Reads a multipart body and saves its first file as
        /// LAYOUT_PHOTO\&lt;CUSTOMER_ID&gt;&lt;extension&gt; under the application base folder. It
        /// then calls USP_CUSTOMER_key with UPDATE_CUSTOMER_LAYOUT_IMG to store that image's
        /// published path. The result carries only a response list and never customer data. A
        /// missing, too small or rejected file returns the error code before the database is
        /// touched.
        /// </summary>
        public CUSTOMER_Model_List Upload_Layout_Photo(Stream stream)
        {
            // One Response object is filled in on whichever path is taken, and it is added to
            // response_list once before returning.
            Response response = new Response();
            CUSTOMER_Model_List CUSTOMER_Model_lists = new CUSTOMER_Model_List();
            List<Response> response_list = new List<Response>();

            // Parses the whole request stream up front, so the CUSTOMER_ID form field and the
            // uploaded files both come from this one parser.
            var parser = MultipartFormDataParser.Parse(stream);
            // The raw CUSTOMER_ID value serves as the file name stem and as the @CUSTOMER_DB_ID
            // procedure parameter, so the saved image name and the database key match.
            var CUSTOMER_DB_ID = parser.GetParameterValue("CUSTOMER_ID");
            // The folder path ends in a backslash, and the base-folder comparison further down
            // relies on that trailing separator.
            string path = AppDomain.CurrentDomain.BaseDirectory + "LAYOUT_PHOTO\\";
            // Makes sure the LAYOUT_PHOTO folder is present before SaveImage writes into it;
            // Directory.CreateDirectory leaves an existing folder untouched.
            if (!File.Exists(path))  //If Directory is not exists
            {
                Directory.CreateDirectory(path);  //make directory
            }
            // Stays empty unless a file is actually saved, and the check after the upload block
            // uses this to catch every rejection that did not return early.
            string fileName = string.Empty;
            // Only the first uploaded file is examined, and any further files in the request are
            // ignored.
            if (parser.Files.Count > 0) //If image uploaded
            {
               
                // The file part must be named LAYOUT_PHOTO_PATH; a file under any other field name
                // leaves fileName empty and ends in the error response.
                if (parser.Files[0].Name == "LAYOUT_PHOTO_PATH")
                {
                    // Data is a stream, and a file of 10 bytes or fewer is treated as if nothing
                    // was uploaded.
                    if (parser.Files[0].Data.Length > 10)
                    {
                        // The extension comes from the client's file name with its case kept. For
                        // example, "plan.PNG" gives ".PNG", which goes into the saved name and is
                        // lowercased only for the allow-list check.
                        string extension = Path.GetExtension(parser.Files[0].FileName);
                        string basePath = Path.GetFullPath(path);
                        // GetFullPath resolves any ".." or separators inside CUSTOMER_ID, so
                        // targetPath is the real location the file would be written to. For
                        // example, base "C:\app\LAYOUT_PHOTO\" with ID "42" and ".png" gives
                        // "C:\app\LAYOUT_PHOTO\42.png".
                        string targetPath = Path.GetFullPath(Path.Combine(basePath, CUSTOMER_DB_ID + extension));
                        // Any one of three failing checks rejects the upload. First, the resolved
                        // path must start with the base folder. Second, its parent folder must
                        // equal the base folder exactly, so an ID like "sub\42" that lands in a
                        // subfolder fails. Third, the lowercased extension must be one of the five
                        // listed image types: ".PNG" passes as ".png", while ".txt" or an empty
                        // extension fails.
                        if (!targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)
                            || !string.Equals(Path.GetDirectoryName(targetPath).TrimEnd('\\') + "\\", basePath, StringComparison.OrdinalIgnoreCase)
                            || Array.IndexOf(new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }, extension.ToLowerInvariant()) < 0) //only image files
                        {
                            // A rejection returns at once with the error code, and at this point
                            // nothing has been written to disk or to the database.
                            response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["error"];
                            response.MESSAGE = "file Failed to Updated.";
                            response_list.Add(response);
                            CUSTOMER_Model_lists.response = response_list;
                            return CUSTOMER_Model_lists;
                        }
                        // This is the value stored in the database: the ReadImageFrom setting as a
                        // prefix, followed by the same "<ID><extension>" name used on disk, for
                        // example prefix + "42.PNG".
                        fileName = WebConfigurationManager.AppSettings["ReadImageFrom"] + CUSTOMER_DB_ID + extension;

                        // The file is written before the database update, so the saved image stays
                        // on disk if the procedure call later throws or reports no update.
                        File_Upload_Helper.SaveImage(parser.Files[0].Data, targetPath);
                    }
                }
            }
            // Covers a request with no file, a file under the wrong field name and a file that is
            // too small, since none of these sets fileName.
            if (fileName == string.Empty) //If no image was saved
            {
                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["error"];
                response.MESSAGE = "file Failed to Updated.";
                response_list.Add(response);
                CUSTOMER_Model_lists.response = response_list;
                return CUSTOMER_Model_lists;
            }
            string connectionString = ConfigurationManager.ConnectionStrings["DATABASE_DB"].ConnectionString;
            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(connectionString))
                {
                    // The action goes in @TYPE, and the customer ID and image path are sent as
                    // separate parameters of the stored procedure.
                    using (SqlCommand sqlCommand = new SqlCommand("USP_CUSTOMER_key"))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters.AddWithValue("@TYPE", "UPDATE_CUSTOMER_LAYOUT_IMG");
                        sqlCommand.Parameters.Add(new SqlParameter("@CUSTOMER_DB_ID", CUSTOMER_DB_ID));
                        sqlCommand.Parameters.Add(new SqlParameter("@LAYOUT_IMG", fileName));
                        sqlConnection.Open();
                        DataSet ds = new DataSet();
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand))
                        {
                            // Fill runs the procedure and loads every result set it returns, but
                            // only the first table's first row is read below.
                            sqlDataAdapter.Fill(ds);
                        }
                        // An empty first table counts as a failure, and so does a first row whose
                        // Data column is anything but "1". If the procedure returns no table at
                        // all, Tables[0] throws and the catch block reports it.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            if (ds.Tables[0].Rows[0]["Data"].ToString() == "1") //If its updates successfully.
                            {
                                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["success"];
                                response.MESSAGE = "file uploaded successfully.";
                            }
                            else
                            {
                                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["error"];
                                response.MESSAGE = "file Failed to Updated.";
                            }
                            // Both outcomes of the Data check share this single add, so the list
                            // ends up with exactly one entry whichever branch ran.
                            response_list.Add(response);
                            CUSTOMER_Model_lists.response = response_list;
                        }
                        else
                        {
                            response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["error"];
                            response.MESSAGE = "file Failed to Updated.";
                            response_list.Add(response);
                            CUSTOMER_Model_lists.response = response_list;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["error"];
                // On an exception the caller receives the stack trace text as the message, under
                // the error code.
                response.MESSAGE = ex.StackTrace;
                response_list.Add(response);
                CUSTOMER_Model_lists.response = response_list;
            }
            return CUSTOMER_Model_lists;
        }


        #region User Controller
       
        public User_Model_List User_login(User_Model model)
        {
            List<Response> response_list = new List<Response>();
            User_Model_List User_Model_Lists = new User_Model_List();
            List<User_Model> User_Model_model = new List<User_Model>();
            Response response = new Response();
            // ConnectionStringSettings.ToString returns the connection string itself, so this gets
            // the same value the upload reads through .ConnectionString.
            string connectionString = ConfigurationManager.ConnectionStrings["DATABASE_DB"].ToString();
            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(connectionString))
                {

                    using (SqlCommand sqlCommand = new SqlCommand("USP_USER"))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters.AddWithValue("@TYPE", "USER_LOGIN");
                        // The login key is the mobile number: the procedure receives model.MOBILE,
                        // not model.USERNAME, as @USERNAME.
                        sqlCommand.Parameters.AddWithValue("@USERNAME", model.MOBILE);
                        sqlCommand.Parameters.AddWithValue("@PASSWORD", model.PASSWORD);
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Connection = sqlConnection;
                        sqlConnection.Open();
                        DataSet ds = new DataSet();
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand))
                        {
                            sqlDataAdapter.Fill(ds);
                            // Fill has already buffered every row into ds, so the connection can
                            // be closed here and the result is read from memory afterwards.
                            sqlConnection.Close();

                            // If the procedure returns no result set, neither data nor response is
                            // assigned and the wrapper goes back as constructed. A table with zero
                            // rows makes Rows[0] throw, and the catch turns that into an error
                            // response.
                            if (ds.Tables.Count > 0)
                            {

                                // DataTable column lookup ignores case when names are unambiguous,
                                // so "data" reaches the same flag column that other calls address
                                // as "Data" or "DATA".
                                if (ds.Tables[0].Rows[0]["data"].ToString() == "1")
                                {

                                    // The returned profile is built from the procedure's row
                                    // rather than from the request, and no password field is
                                    // filled in.
                                    User_Model user = new User_Model();
                                    user.USER_ID = ds.Tables[0].Rows[0]["USER_ID"].ToString();
                                    user.MOBILE = ds.Tables[0].Rows[0]["MOBILE"].ToString();
                                    user.ROLE_ID = ds.Tables[0].Rows[0]["ROLE_ID"].ToString();
                                    user.NAME = ds.Tables[0].Rows[0]["NAME"].ToString();
                                    user.EMAIL = ds.Tables[0].Rows[0]["EMAIL"].ToString();
                                    user.STATUS = ds.Tables[0].Rows[0]["STATUS"].ToString();
                                    user.DELETED = ds.Tables[0].Rows[0]["DELETED"].ToString();
                                    User_Model_model.Add(user);

                                    response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["success"];
                                    response.MESSAGE = "Login successfully";
                                    response_list.Add(response);
                                    User_Model_Lists.data = User_Model_model;
                                    User_Model_Lists.response = response_list;
                                }
                                else
                                {
                                    // Wrong credentials use the dataconflict code, which leaves
                                    // the error code for exceptions, and data is set to the empty
                                    // list.
                                    response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["dataconflict"];
                                    response.MESSAGE = "Please check user id or password";
                                    response_list.Add(response);
                                    User_Model_Lists.data = User_Model_model;
                                    User_Model_Lists.response = response_list;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["error"];
                // The whole exception text, with message and stack trace, is returned to the
                // caller.
                response.MESSAGE = ex.ToString();
                response_list.Add(response);
                User_Model_Lists.response = response_list;
            }
            return User_Model_Lists;
        }
        

       

        /// <summary>
        /// Creates a user through INSERT_USER from name, email, mobile, username, password and
        /// role. A data value of "1" means the row was added, and anything else is reported as
        /// "User already in the system."
        /// </summary>
        public User_Model_List Insert_User(User_Model model)
        {
            List<Response> response_list = new List<Response>();
            User_Model_List User_Model_Lists = new User_Model_List();
            List<User_Model> User_Model_model = new List<User_Model>();
            Response response = new Response();
            string connectionString = ConfigurationManager.ConnectionStrings["DATABASE_DB"].ToString();
            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(connectionString))
                {

                    using (SqlCommand sqlCommand = new SqlCommand("USP_USER"))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters.AddWithValue("@TYPE", "INSERT_USER");
                        sqlCommand.Parameters.AddWithValue("@NAME", model.NAME);
                        sqlCommand.Parameters.AddWithValue("@EMAIL", model.EMAIL);
                        sqlCommand.Parameters.AddWithValue("@MOBILE", model.MOBILE);
                        sqlCommand.Parameters.AddWithValue("@USERNAME", model.USERNAME);
                        sqlCommand.Parameters.AddWithValue("@PASSWORD", model.PASSWORD);
                        sqlCommand.Parameters.AddWithValue("@ROLE_ID", model.ROLE_ID);
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Connection = sqlConnection;
                        sqlConnection.Open();
                        DataSet ds = new DataSet();
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand))
                        {
                            sqlDataAdapter.Fill(ds);
                            sqlConnection.Close();
                        }
                        // A missing result set leaves the wrapper unset, and an empty first table
                        // makes Rows[0] throw into the catch.
                        if (ds.Tables.Count > 0)
                        {

                            if (ds.Tables[0].Rows[0]["data"].ToString() == "1")
                            {

                                // The success payload copies the request's own fields back,
                                // including PASSWORD, STATUS and DELETED as sent; no ID generated
                                // by the database is read.
                                User_Model model_user = new User_Model();
                                model_user.NAME = model.NAME;
                                model_user.EMAIL = model.EMAIL;
                                model_user.MOBILE = model.MOBILE;
                                model_user.PASSWORD = model.PASSWORD;
                                model_user.USERNAME = model.USERNAME;
                                model_user.ROLE_ID = model.ROLE_ID;
                                model_user.STATUS = model.STATUS;
                                model_user.DELETED = model.DELETED;

                                User_Model_model.Add(model_user);
                                User_Model_Lists.data = User_Model_model;
                                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["success"];
                                response.MESSAGE = "User added successfully.";
                                response_list.Add(response);
                                User_Model_Lists.response = response_list;
                            }
                            else
                            {

                                // On a conflict only NAME, EMAIL and MOBILE are copied into the
                                // returned model.
                                User_Model model_user = new User_Model();
                                model_user.NAME = model.NAME;
                                model_user.EMAIL = model.EMAIL;
                                model_user.MOBILE = model.MOBILE;
                                User_Model_model.Add(model_user);
                                User_Model_Lists.data = User_Model_model;
                                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["dataconflict"];
                                response.MESSAGE = "User already in the system.";
                                response_list.Add(response);
                                User_Model_Lists.response = response_list;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["error"];
                response.MESSAGE = ex.ToString();
                response_list.Add(response);
                User_Model_Lists.response = response_list;
            }
            return User_Model_Lists;
        }

        /// <summary>
        /// Updates the user identified by USER_ID through UPDATE_USER, sending the profile fields,
        /// STATUS and ROLE_ID but no password. Both outcomes return name, email and mobile and
        /// differ only in code and message.
        /// </summary>
        public User_Model_List Update_User(User_Model model)
        {
            List<Response> response_list = new List<Response>();
            User_Model_List User_Model_Lists = new User_Model_List();
            List<User_Model> User_Model_model = new List<User_Model>();
            Response response = new Response();
            string connectionString = ConfigurationManager.ConnectionStrings["DATABASE_DB"].ToString();
            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(connectionString))
                {

                    using (SqlCommand sqlCommand = new SqlCommand("USP_USER"))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters.AddWithValue("@TYPE", "UPDATE_USER");
                        sqlCommand.Parameters.AddWithValue("@NAME", model.NAME);
                        sqlCommand.Parameters.AddWithValue("@EMAIL", model.EMAIL);
                        sqlCommand.Parameters.AddWithValue("@MOBILE", model.MOBILE);
                        sqlCommand.Parameters.AddWithValue("@USERNAME", model.USERNAME);
                        sqlCommand.Parameters.AddWithValue("@STATUS", model.STATUS);
                        sqlCommand.Parameters.AddWithValue("@ROLE_ID", model.ROLE_ID);
                        sqlCommand.Parameters.AddWithValue("@USER_ID", model.USER_ID);
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Connection = sqlConnection;
                        sqlConnection.Open();
                        DataSet ds = new DataSet();
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand))
                        {
                            sqlDataAdapter.Fill(ds);
                            sqlConnection.Close();
                        }

                        // Reads the result the same way as the other USP_USER calls: no table
                        // leaves the wrapper unset, and an empty table throws into the catch.
                        if (ds.Tables.Count > 0)
                        {

                            if (ds.Tables[0].Rows[0]["data"].ToString() == "1")
                            {
                                User_Model model_user = new User_Model();
                                model_user.NAME = model.NAME;
                                model_user.EMAIL = model.EMAIL;
                                model_user.MOBILE = model.MOBILE;
                                User_Model_model.Add(model_user);
                                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["success"];
                                response.MESSAGE = "User updated successfully.";
                                response_list.Add(response);
                                User_Model_Lists.data = User_Model_model;
                                User_Model_Lists.response = response_list;
                            }
                            else
                            {
                                User_Model model_user = new User_Model();
                                model_user.NAME = model.NAME;
                                model_user.EMAIL = model.EMAIL;
                                model_user.MOBILE = model.MOBILE;
                                User_Model_model.Add(model_user);
                                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["dataconflict"];
                                response.MESSAGE = "Something Went Worng, Please Try again later.";
                                response_list.Add(response);
                                User_Model_Lists.data = User_Model_model;
                                User_Model_Lists.response = response_list;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["error"];
                response.MESSAGE = ex.ToString();
                response_list.Add(response);
                User_Model_Lists.response = response_list;
            }
            return User_Model_Lists;
        }

        /// <summary>
        /// One method serves two actions, chosen by ACTION, and STATUS goes to the procedure
        /// unchanged in both cases. Every path, including the catch, sets data to a list.
        /// </summary>
        public User_Model_List Deleted_User(string USER_ID, string STATUS, string ACTION)
        {
            List<Response> response_list = new List<Response>();
            User_Model_List User_Model_Lists = new User_Model_List();
            List<User_Model> User_Model_model = new List<User_Model>();
            Response response = new Response();
            string connectionString = ConfigurationManager.ConnectionStrings["DATABASE_DB"].ToString();

            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(connectionString))
                {
                    using (SqlCommand sqlCommand = new SqlCommand("USP_USER"))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Connection = sqlConnection;
                        // This is an exact, case-sensitive match: "DELETE" selects DELETE_USER,
                        // while any other value, including "delete" or null, selects ACTIVE_USER.
                        if (ACTION == "DELETE")
                        {
                            sqlCommand.Parameters.AddWithValue("@type", "DELETE_USER");
                        }
                        else
                        {
                            sqlCommand.Parameters.AddWithValue("@type", "ACTIVE_USER");
                        }
                        sqlCommand.Parameters.AddWithValue("@USER_ID", USER_ID);
                        sqlCommand.Parameters.AddWithValue("@STATUS", STATUS);

                        sqlConnection.Open();
                        DataSet dataset = new DataSet();
                        using (SqlDataAdapter sql_adapter = new SqlDataAdapter(sqlCommand))
                        {
                            sql_adapter.Fill(dataset);
                        }
                        // There is no table-count guard here, so a missing or empty first table
                        // throws and the catch reports it with data set to the empty list.
                        if (dataset.Tables[0].Rows[0]["data"].ToString() == "1")
                        {

                            User_Model model_user = new User_Model();
                            model_user.USER_ID = USER_ID;
                            model_user.STATUS = STATUS;
                            User_Model_model.Add(model_user);
                            response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["success"];
                            // The message embeds the caller's STATUS text; for example, STATUS
                            // "Deleted" gives "User Deleted successfully."
                            response.MESSAGE = "User " + STATUS + " successfully.";
                            response_list.Add(response);
                            User_Model_Lists.data = User_Model_model;
                            User_Model_Lists.response = response_list;
                        }
                        else
                        { 
                            User_Model model_user = new User_Model();
                            model_user.USER_ID = USER_ID;
                            model_user.STATUS = STATUS;
                            User_Model_model.Add(model_user);
                            response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["dataconflict"];
                            // A result other than "1" is reported as "Data not available" under
                            // dataconflict, and the requested ID and status are still copied into
                            // data.
                            response.MESSAGE = "Data not available";
                            response_list.Add(response);
                            User_Model_Lists.data = User_Model_model;
                            User_Model_Lists.response = response_list;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                User_Model_Lists.data = User_Model_model;
                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["error"];
                response.MESSAGE = ex.StackTrace;
                response_list.Add(response);
                User_Model_Lists.response = response_list;
               
            }
            return User_Model_Lists;
        }

        /// <summary>
        /// Lists users for the given USER_ID and STATUS through GET_USER_LIST, turning each row of
        /// the first table into one User_Model. The password column is not read.
        /// </summary>
        public User_Model_List Get_User(string USER_ID, string STATUS)
        {
            List<Response> response_list = new List<Response>();
            User_Model_List User_Model_Lists = new User_Model_List();
            List<User_Model> User_Model_model = new List<User_Model>();
            Response response = new Response();
            string connectionString = ConfigurationManager.ConnectionStrings["DATABASE_DB"].ToString();

            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(connectionString))
                {
                    using (SqlCommand sqlCommand = new SqlCommand("USP_USER"))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters.AddWithValue("@type", "GET_USER_LIST");
                        sqlCommand.Parameters.AddWithValue("@USER_ID", USER_ID);
                        sqlCommand.Parameters.AddWithValue("@STATUS", STATUS);
                        sqlConnection.Open();
                        DataSet dataset = new DataSet();
                        using (SqlDataAdapter sql_adapter = new SqlDataAdapter(sqlCommand))
                        {
                            sql_adapter.Fill(dataset);
                        }
                        // Success here depends on the row count, not on a data flag. Zero rows
                        // gives dataconflict with an empty list, and every path, including the
                        // catch, assigns data.
                        if (dataset.Tables[0].Rows.Count > 0)
                        {
                            // Rows are copied in the order the procedure returns them.
                            for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                            {
                                User_Model model_user = new User_Model();
                                model_user.USER_ID = dataset.Tables[0].Rows[i]["USER_ID"].ToString();
                                model_user.NAME = dataset.Tables[0].Rows[i]["NAME"].ToString();
                                model_user.EMAIL = dataset.Tables[0].Rows[i]["EMAIL"].ToString();
                                model_user.MOBILE = dataset.Tables[0].Rows[i]["MOBILE"].ToString();
                                model_user.USERNAME = dataset.Tables[0].Rows[i]["USERNAME"].ToString();
                                model_user.ROLE_ID = dataset.Tables[0].Rows[i]["ROLE_ID"].ToString();
                                model_user.STATUS = dataset.Tables[0].Rows[i]["STATUS"].ToString();
                                model_user.DELETED = dataset.Tables[0].Rows[i]["DELETED"].ToString();
                                User_Model_model.Add(model_user);
                            }
                            User_Model_Lists.data = User_Model_model;
                            response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["success"];
                            response.MESSAGE = "Data available";
                            response_list.Add(response);
                            User_Model_Lists.response = response_list;

                        }
                        else
                        {
                            User_Model_Lists.data = User_Model_model;
                            response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["dataconflict"];
                            response.MESSAGE = "Data not available";
                            response_list.Add(response);
                            User_Model_Lists.response = response_list;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                User_Model_Lists.data = User_Model_model;
                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["error"];
                response.MESSAGE = ex.StackTrace;
                response_list.Add(response);
                User_Model_Lists.response = response_list;

            }
            return User_Model_Lists;
        }

        /// <summary>
        /// Changes a password through Change_Password, sending the old password from PASSWORD and
        /// the new one from NEW_PASSWORD; a "1" result means the old one matched. This method has
        /// no try/catch, so a connection, procedure or missing-row failure reaches the caller as an
        /// exception instead of an error response.
        /// </summary>
        public User_Model_List Change_Password(User_Model model)
        {
            List<Response> response_list = new List<Response>();
            User_Model_List User_Model_Lists = new User_Model_List();
            List<User_Model> User_Model_model = new List<User_Model>();
            Response response = new Response();
            string connectionString = ConfigurationManager.ConnectionStrings["DATABASE_DB"].ToString();
            using (SqlConnection sqlConnection = new SqlConnection(connectionString))
            {
                using (SqlCommand sqlCommand = new SqlCommand("USP_USER"))
                {
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Parameters.AddWithValue("@TYPE", "Change_Password");
                    sqlCommand.Parameters.AddWithValue("@USER_ID", model.USER_ID);
                    sqlCommand.Parameters.AddWithValue("@OLD_PASSWORD", model.PASSWORD);
                    sqlCommand.Parameters.AddWithValue("@NEW_PASSWORD", model.NEW_PASSWORD);
                    sqlConnection.Open();
                    DataSet dataset = new DataSet();
                    using (SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlCommand))
                    {
                        sqlAdapter.Fill(dataset);
                        sqlConnection.Close();
                    }
                    // The first row is read directly, so an empty result throws here and this
                    // method does not catch it.
                    if (dataset.Tables[0].Rows[0]["DATA"].ToString() == "1")
                    {
                        response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["success"];
                        response.MESSAGE = "Password updated successfully.";
                        response_list.Add(response);
                        User_Model_Lists.data = User_Model_model;
                        User_Model_Lists.response = response_list;
                    }
                    else
                    {
                        // Any result other than "1" is reported as a wrong old password.
                        response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["dataconflict"];
                        response.MESSAGE = "Password incorrect !!";
                        response_list.Add(response);
                        User_Model_Lists.data = User_Model_model;
                        User_Model_Lists.response = response_list;
                    }
                }
            }
            return User_Model_Lists;
        }

        /// <summary>
        /// Looks up the account by USERNAME through Forgot_Password and, if the account is found,
        /// emails its details to the address the procedure returns. The first table carries the
        /// data flag, and the second carries the EMAIL, F_NAME, PHONE and PASSWORD used in the
        /// mail.
        /// </summary>
        public User_Model_List Forgot_Password(User_Model model)
        {
            List<Response> response_list = new List<Response>();
            User_Model_List User_Model_Lists = new User_Model_List();
            List<User_Model> User_Model_model = new List<User_Model>();
            Response response = new Response();
            string connectionString = ConfigurationManager.ConnectionStrings["DATABASE_DB"].ToString();

            using (SqlConnection sqlConnection = new SqlConnection(connectionString))
            {
                using (SqlCommand sqlCommand = new SqlCommand("USP_USER"))
                {
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Parameters.AddWithValue("@TYPE", "Forgot_Password");
                    sqlCommand.Parameters.AddWithValue("@USERNAME", model.USERNAME);
                  
                    // The connection is opened outside the try block, so a failure to open reaches
                    // the caller as an exception and is not turned into a response.
                    sqlConnection.Open();
                    try
                    {
                        using (SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlCommand))
                        {
                            // DataSet is disposable through its component base class, which is why
                            // it sits in a using block here.
                            using (DataSet ds = new DataSet())
                            {
                                sqlAdapter.Fill(ds);
                                // There are three failure cases before any mail is sent, all under
                                // dataconflict. No table gives the generic "Something Went Worng"
                                // message, while an empty table or a flag other than "1" gives
                                // "In-valid user id !!".
                                if (ds.Tables.Count > 0)
                                {
                                    if (ds.Tables[0].Rows.Count > 0)
                                    {
                                        if (ds.Tables[0].Rows[0]["data"].ToString() == "1")
                                        {

                                            // This inner try isolates sending the mail: an SMTP
                                            // failure returns the error code with the exception's
                                            // message. Failures outside it fall to the outer
                                            // catch, which uses dataconflict and a generic
                                            // message.
                                            try
                                            {
                                                using (MailMessage mm = new MailMessage())
                                                using (SmtpClient smtp = new SmtpClient(WebConfigurationManager.AppSettings["SMTP_HOST"]))
                                                {
                                                    mm.From = new MailAddress("noreply@mailer.example");
                                                    // Only the first row of the second table is used,
                                                    // and a missing second table or row throws into the
                                                    // inner catch.
                                                    mm.To.Add(ds.Tables[1].Rows[0]["EMAIL"].ToString());
                                                    mm.Subject = "AEON Password";
                                                    // The HTML body greets the user by F_NAME and lists
                                                    // PHONE as the username, along with the PASSWORD
                                                    // value exactly as the procedure returned it.
                                                    mm.Body = "<p>Hello " + ds.Tables[1].Rows[0]["F_NAME"].ToString() + " ,</p>" +
                                                       "<p> Below your AEON :</p><p>Username : " + ds.Tables[1].Rows[0]["PHONE"].ToString() + "</p>" +
                                                        "<p>Password : " + ds.Tables[1].Rows[0]["PASSWORD"].ToString() + "</p>" +
                                                        "<p>This is a system generated e-mail and please do not reply. Add noreply@mailer.example to your white list / safe sender list. Else, your mailbox filter or ISP (Internet Service Provider) may stop you from receiving e-mails.</p>" +
                                                        "<p>If you have not changed the password and you have received this e-mail, it may mean that somebody else has changed the password. Please contact noreply@mailer.example immediately.</p>" +
                                                        "<p>&nbsp;</p>" +
                                                        "<p><strong>Thank you,</strong></p>" +
                                                        "<p>IT Team,</p>" +
                                                        "<p><strong>AEON&nbsp;</strong></p>" +
                                                        "<p>&nbsp;</p>" +
                                                        "<p> This E-Notification was automatically generated.Please do not reply to this mail.</p>";
                                                    mm.IsBodyHtml = true;
                                                    // The SMTP host, user and password come from app
                                                    // settings. Port 587 with EnableSsl makes SmtpClient
                                                    // upgrade the connection through STARTTLS before it
                                                    // sends credentials.
                                                    smtp.Port = 587; //outgoing port for the mail.
                                                    smtp.Credentials = new System.Net.NetworkCredential(WebConfigurationManager.AppSettings["SMTP_USER"], WebConfigurationManager.AppSettings["SMTP_PASSWORD"]);
                                                    smtp.EnableSsl = true;
                                                    // Send is synchronous, so the success response below
                                                    // is set only after the message has been handed to
                                                    // the server.
                                                    smtp.Send(mm);
                                                }
                                                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["success"];
                                                response.MESSAGE = "\"Password Send to your registered email.";
                                                response_list.Add(response);
                                                User_Model_Lists.data = User_Model_model;
                                                User_Model_Lists.response = response_list;
                                            }
                                            catch(Exception e)
                                            {
                                                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["error"];
                                                response.MESSAGE = e.Message;
                                                response_list.Add(response);
                                                User_Model_Lists.data = User_Model_model;
                                                User_Model_Lists.response = response_list;
                                            }
                                        }
                                        else
                                        {
                                            response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["dataconflict"];
                                            response.MESSAGE = "In-valid user id !!";
                                            response_list.Add(response);
                                            User_Model_Lists.data = User_Model_model;
                                            User_Model_Lists.response = response_list;
                                        }
                                    }
                                    else
                                    {
                                        response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["dataconflict"];
                                        response.MESSAGE = "In-valid user id !!";
                                        response_list.Add(response);
                                        User_Model_Lists.data = User_Model_model;
                                        User_Model_Lists.response = response_list;
                                    }
                                }
                                else
                                {
                                    response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["dataconflict"];
                                    response.MESSAGE = "Something Went Worng, Please Try again later.";
                                    response_list.Add(response);
                                    User_Model_Lists.data = User_Model_model;
                                    User_Model_Lists.response = response_list;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while reading the result, including a missing column, ends
                        // here with dataconflict instead of error, and no exception detail is
                        // returned.
                        response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["dataconflict"];
                        response.MESSAGE = "Something Went Worng, Please Try again later.";
                        response_list.Add(response);
                        User_Model_Lists.data = User_Model_model;
                        User_Model_Lists.response = response_list;
                    }
                    
                }
            }
            return User_Model_Lists;
        }

        #endregion

        #region  State And City
        /// <summary>
        /// Returns the cities of one state as id/text pairs from USP_STATE_CITY_MANAGEMENT's
        /// GET_CITY_FROM_STATE, where CITY_ID becomes id and CITY becomes text.
        /// </summary>
        public Select2list Get_CITY_Dropdown(string state_id)
        {
            Response response = new Response();
            Select2list Select2lists = new Select2list();
            List<Response> response_list = new List<Response>();
            List<Select2> Select2_model = new List<Select2>();

            string connectionString = ConfigurationManager.ConnectionStrings["DATABASE_DB"].ToString();
            try
            {
                
                using (SqlConnection sqlConnection = new SqlConnection(connectionString))
                {
                    using (SqlCommand sqlCommand = new SqlCommand("USP_STATE_CITY_MANAGEMENT"))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters.AddWithValue("@TYPE", "GET_CITY_FROM_STATE");
                        sqlCommand.Parameters.AddWithValue("@STATE_ID", state_id);

                        sqlConnection.Open();
                        DataSet dataset = new DataSet();
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand))
                        {
                            sqlDataAdapter.Fill(dataset);
                        }
                        // Reading Tables[0] needs the procedure to return at least one result set;
                        // if it returns none, the catch reports the stack trace.
                        if (dataset.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                            {
                                Select2 select2 = new Select2();
                                select2.id = dataset.Tables[0].Rows[i]["CITY_ID"].ToString();
                                select2.text = dataset.Tables[0].Rows[i]["CITY"].ToString();
                                Select2_model.Add(select2);
                                // This assigns the same list on every pass, so the end result is
                                // the full list; when there are no rows, data is never assigned.
                                Select2lists.data = Select2_model;
                            }
                            response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["success"];
                            response.MESSAGE = "Data available";
                            response_list.Add(response);
                            Select2lists.response = response_list;
                        }
                        else
                        {
                            // An empty result still uses the success code, so a state with no
                            // cities stands out only through MESSAGE and an unassigned data.
                            response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["success"];
                            response.MESSAGE = "Data not available";
                            response_list.Add(response);
                            Select2lists.response = response_list;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["error"];
                response.MESSAGE = ex.StackTrace;
                response_list.Add(response);
                Select2lists.response = response_list;
            }
            return Select2lists;
        }

        /// <summary>
        /// Lists every state from GET_STATE, using the STATE name as both id and text, so a
        /// selection carries the state name itself.
        /// </summary>
        public Select2list Get_STATE_Dropdown()
        {
            Response response = new Response();
            Select2list Select2lists = new Select2list();
            List<Response> response_list = new List<Response>();
            List<Select2> Select2_model = new List<Select2>();
            string connectionString = ConfigurationManager.ConnectionStrings["DATABASE_DB"].ToString();
            try
            {
                
                using (SqlConnection sqlConnection = new SqlConnection(connectionString))
                {
                    using (SqlCommand sqlCommand = new SqlCommand("USP_STATE_CITY_MANAGEMENT"))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters.AddWithValue("@TYPE", "GET_STATE");
                        sqlConnection.Open();
                        DataSet dataset = new DataSet();
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand))
                        {
                            sqlDataAdapter.Fill(dataset);
                        }
                        // As with cities, zero rows still returns the success code with "Data not
                        // available", and data is left unassigned.
                        if (dataset.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                            {
                                Select2 select2 = new Select2();
                                select2.id = dataset.Tables[0].Rows[i]["STATE"].ToString();
                                select2.text = dataset.Tables[0].Rows[i]["STATE"].ToString();
                                Select2_model.Add(select2);
                                Select2lists.data = Select2_model;
                            }
                            response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["success"];
                            response.MESSAGE = "Data available";
                            response_list.Add(response);
                            Select2lists.response = response_list;
                        }
                        else
                        {
                            response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["success"];
                            response.MESSAGE = "Data not available";
                            response_list.Add(response);
                            Select2lists.response = response_list;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["error"];
                response.MESSAGE = ex.StackTrace;
                response_list.Add(response);
                Select2lists.response = response_list;
            }
            return Select2lists;
        }

        /// <summary>
        /// Adds a state and city pair through USP_USER's INSERT_CITY action, not through the
        /// procedure the dropdowns read from. Its outcomes use the same messages as the user
        /// insert, and the conflict branch copies NAME, EMAIL and MOBILE from the request.
        /// </summary>
        public User_Model_List insert_city(User_Model model)
        {
            List<Response> response_list = new List<Response>();
            User_Model_List User_Model_Lists = new User_Model_List();
            List<User_Model> User_Model_model = new List<User_Model>();
            Response response = new Response();
            string connectionString = ConfigurationManager.ConnectionStrings["DATABASE_DB"].ToString();
            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(connectionString))
                {

                    using (SqlCommand sqlCommand = new SqlCommand("USP_USER"))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters.AddWithValue("@TYPE", "INSERT_CITY");
                        sqlCommand.Parameters.AddWithValue("@STATE", model.STATE);
                        sqlCommand.Parameters.AddWithValue("@CITY", model.CITY);
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Connection = sqlConnection;
                        sqlConnection.Open();
                        DataSet ds = new DataSet();
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand))
                        {
                            sqlDataAdapter.Fill(ds);
                            sqlConnection.Close();
                        }
                        // As in the user calls, no table leaves the wrapper unset, and an empty
                        // table throws into the catch, which returns ex.ToString().
                        if (ds.Tables.Count > 0)
                        {

                            // A data value of "1" means the pair was inserted, and any other value
                            // takes the "already in the system" branch under dataconflict.
                            if (ds.Tables[0].Rows[0]["data"].ToString() == "1")
                            {

                                User_Model model_user = new User_Model();
                                model_user.STATE = model.STATE;
                                model_user.CITY = model.CITY;

                                User_Model_model.Add(model_user);
                                User_Model_Lists.data = User_Model_model;
                                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["success"];
                                response.MESSAGE = "User added successfully.";
                                response_list.Add(response);
                                User_Model_Lists.response = response_list;
                            }
                            else
                            {
                                User_Model model_user = new User_Model();
                                model_user.NAME = model.NAME;
                                model_user.EMAIL = model.EMAIL;
                                model_user.MOBILE = model.MOBILE;
                                User_Model_model.Add(model_user);
                                User_Model_Lists.data = User_Model_model;
                                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["dataconflict"];
                                response.MESSAGE = "User already in the system.";
                                response_list.Add(response);
                                User_Model_Lists.response = response_list;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                response.CODE = System.Web.Configuration.WebConfigurationManager.AppSettings["error"];
                response.MESSAGE = ex.ToString();
                response_list.Add(response);
                User_Model_Lists.response = response_list;
            }
            return User_Model_Lists;
        }


        #endregion
    }
}
