/*
 * Declares the service's HTTP operations as a WCF contract, and every operation answers in JSON.
 * Most operations read a bare JSON body straight into a User_Model. The reads and the delete take
 * query-string values instead, and the upload receives the raw request body. Each user operation
 * returns a User_Model_List and the two dropdowns return a Select2list; the tests read their
 * outcome as response[0].CODE and MESSAGE and their rows under data.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using WcfService1.MODEL;
using WcfService1.Model;

namespace WcfService1
{
    [ServiceContract]
    public interface IService1
    {
        /// <summary>
        /// Taking a Stream leaves the body unparsed by WCF, so the method has to read the multipart
        /// form itself. The tests send CUSTOMER_ID as a form field and the photo as a file part.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        CUSTOMER_Model_List Upload_Layout_Photo(Stream stream);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        User_Model_List User_login(User_Model model);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        User_Model_List Insert_User(User_Model model);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        User_Model_List Update_User(User_Model model);

        /// <summary>
        /// With no UriTemplate, WebGet binds each parameter to the query-string value of the same
        /// name, as in Deleted_User?USER_ID=5&amp;STATUS=INACTIVE&amp;ACTION=DELETE.
        /// </summary>
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        User_Model_List Deleted_User(string USER_ID, string STATUS, string ACTION);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        User_Model_List Get_User(string USER_ID, string STATUS);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        User_Model_List Change_Password(User_Model model);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        User_Model_List Forgot_Password(User_Model model);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        Select2list Get_CITY_Dropdown(string state_id);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        Select2list Get_STATE_Dropdown();

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        User_Model_List insert_city(User_Model model);
    }
}
