/*
 * Defines the data contracts that a WCF service serializes into and out of its messages:
 * attendance, calls, customers, location points, dashboard totals, services, users and vendors.
 * Each record type is paired with a *_List wrapper. The wrapper's data list carries the records
 * and its response list carries Response objects with a CODE and MESSAGE, so one reply shape
 * serves every record kind. Every record property is a string, so dates, counts, amounts and
 * coordinates travel as text, and any parsing happens outside these types. Record properties use
 * EmitDefaultValue = false, so a property left null is dropped from the serialized message and
 * reads back as null when the key is absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace WcfService1.MODEL
{
    /// <summary>
    /// Wrapper for attendance replies. Its two members lack EmitDefaultValue = false, so a null
    /// data or response list is still written as an explicit null rather than omitted; the same
    /// holds for every *_List wrapper below.
    /// </summary>
    [DataContract]
    public class Attendance_Model_List
    {
        /// <summary>
        /// May hold zero, one or many records; an empty list serializes as an empty collection,
        /// which a client sees differently from null.
        /// </summary>
        [DataMember]
        public List<Attendance_Model> data { get; set; }
        /// <summary>
        /// A list rather than a single object, so a reply can carry several status entries; nothing
        /// here ties its count to the count of data records.
        /// </summary>
        [DataMember]
        public List<Response> response { get; set; }
    }
    /// <summary>
    /// No DataMember sets a Name, so the wire keys are the property names exactly as spelled here;
    /// renaming a property changes the message format for every client, in this class and in all
    /// the others.
    /// </summary>
    [DataContract]
    public class Attendance_Model
    {
        /// <summary>
        /// EmitDefaultValue = false omits only null, the default for a string; an empty string is
        /// not the default and is still written.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string USER_ID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string ATTENDANCE_ID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string NAME { get; set; }
        /// <summary>
        /// DATE and CREATED_ON are plain strings, so no date format is enforced here and whatever
        /// text the producer sets is what goes out.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DATE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string PRESENT_STATUS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CREATED_ON { get; set; }
    }

    [DataContract]
    public class Call_Model_List
    {
        [DataMember]
        public List<Call_Model> data { get; set; }
        [DataMember]
        public List<Response> response { get; set; }
    }
    /// <summary>
    /// One call record. CALL_OWNER and CALL_OWNER_NAME are separate members, so a reply can carry
    /// both values side by side, each filled or left null independently.
    /// </summary>
    [DataContract]
    public class Call_Model
    {
        [DataMember(EmitDefaultValue = false)]
        public string CALL_OWNER { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string NAME { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string ADDRESS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string STATUS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CREATED_ON { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CREATED_BY { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string ASSIGNED_ON { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string ASSIGNED_BY { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string LASTUPDATED_ON { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string LASTUPDATED_BY { get; set; }
        /// <summary>
        /// LAT and LONG are strings, so coordinates keep whatever text precision the source gives
        /// and are not range-checked here; LAT_LONG_Model and LAT_LONG_USER_Model follow the same
        /// pattern.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string LAT { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string LONG { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CALL_ID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CALL_OWNER_NAME { get; set; }
    }

    [DataContract]
    public class CUSTOMER_Model_List
    {
        [DataMember]
        public List<CUSTOMER_Model> data { get; set; }
        [DataMember]
        public List<Response> response { get; set; }
    }
    /// <summary>
    /// The widest record in this file. Because every member is optional on the wire, one type
    /// serves partial replies: a record with only NAME and CUSTOMER_ID set serializes just those
    /// two keys.
    /// </summary>
    [DataContract]
    public class CUSTOMER_Model
    {
        [DataMember(EmitDefaultValue = false)]
        public string CUSTOMER_DB_ID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string YEAR { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CUSTOMER_CONTACT_PERSON { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string MODE_OF_CALL { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CALL_RECEIVED_DATE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CUSTOMER_ID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SERVICE_CATEGORY { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CLIENT { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SUB_CUSTOMER_NAME { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string LOCATION { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CITY { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CONTRACTOR { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SITE_VISITED { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CONTACT_PERSON { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CONTACT_NUMBER { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string TOTAL_AC { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string NEW_AC_QTY { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string NEW_AC_TYPE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string EXISTING_AC_QTY { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string EXISTING_AC_TYPE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string LAYOUT { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string BOQ { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string PO_STATUS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string PO_RECV_DATE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string PO_AMOUNT_BASIC { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string BILL_RAISED { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string INVOICE_AMOUNT_BASIC { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SITE_VISIT_STATUS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string WORK_STATUS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string COMPLETION_DATE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SNAPS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string FSR_REPORT { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string UPDATE_STATUS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string WARRANTY_STATUS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string COMISSIONING { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string INSTALLATION_REPORT_KA { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string OFN_NO_DATE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string REMARKS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string LAYOUT_IMG { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CREATED_ON { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CREATED_BY { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string LASTUPDATED_BY { get; set; }
        /// <summary>
        /// PO_UPLOAD through PO_UPLOAD3 and SERVICE1 through SERVICE4 are separate scalar members,
        /// not collections, so the number of slots is fixed by the class; a fifth slot needs a new
        /// member and brings a new wire key.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string PO_UPLOAD { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string PO_UPLOAD1 { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string PO_UPLOAD2 { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string PO_UPLOAD3 { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SERVICE1 { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SERVICE2 { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SERVICE3 { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SERVICE4 { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string NAME { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string EMAIL { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string MOBILE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string DOB { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string STARS { get; set; }
        /// <summary>
        /// COUNT and STARS are text like every other numeric-looking member, so a consumer that
        /// compares or sums them must parse them first.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string COUNT { get; set; }
        /// <summary>
        /// DELETED is a string whose allowed values are not defined here; nothing in this type
        /// filters records by it.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DELETED { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CUSTOMER_NO { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string TABLE_NO { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string COMMENT { get; set; }
    }

    [DataContract]
    public class LAT_LONG_Model_List
    {
        [DataMember]
        public List<LAT_LONG_Model> data { get; set; }
        [DataMember]
        public List<Response> response { get; set; }
    }
    /// <summary>
    /// A single location point keyed by USERID; unlike LAT_LONG_USER_Model it carries no NAME or
    /// ADDRESS.
    /// </summary>
    [DataContract]
    public class LAT_LONG_Model
    {
        [DataMember(EmitDefaultValue = false)]
        public string USERID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string LAT { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string LONG { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string DATE { get; set; }
    }

    [DataContract]
    public class LAT_LONG_USER_Model_List
    {
        [DataMember]
        public List<LAT_LONG_USER_Model> data { get; set; }
        [DataMember]
        public List<Response> response { get; set; }
    }
    /// <summary>
    /// Location point together with user details. The key is spelled USERID here but USER_ID in
    /// Attendance_Model and User_Model, and clients see these spellings as they stand.
    /// </summary>
    [DataContract]
    public class LAT_LONG_USER_Model
    {
        [DataMember(EmitDefaultValue = false)]
        public string USERID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string NAME { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string ADDRESS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string DATE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string LAT { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string LONG { get; set; }
    }

    /// <summary>
    /// Unlike the other types, Response has no [DataContract]. The serializer therefore handles it
    /// through its public read/write properties, CODE and MESSAGE, both strings, rather than
    /// through the contract rules applied to the rest of this file.
    /// </summary>
    public class Response
    {
        [DataMember]
        public string CODE { get; set; }
        [DataMember]
        public string MESSAGE { get; set; }
    }

    [DataContract]
    public class dashboard_model_list
    {
        [DataMember]
        public List<dashboard_model> data { get; set; }
        [DataMember]
        public List<Response> response { get; set; }
    }
    /// <summary>
    /// Holds aggregate figures as strings and does no arithmetic, so total, paid and pending
    /// figures are only as consistent as the code that fills them.
    /// </summary>
    [DataContract]
    public class dashboard_model
    {
        /// <summary>
        /// With no Order given, the data contract serializers write members alphabetically rather
        /// than in declaration order. These therefore appear as AEON_INVOICE_AMT,
        /// AEON_INVOICE_AMT_PAID, CUSTOMER_COUNT and so on, with VENDER_COUNT last.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string VENDER_COUNT { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string CUSTOMER_COUNT { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string VENDER_AMOUNT { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string VENDER_AMOUNT_PAID { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string PENDING_VENDER_AMOUNT { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string AEON_INVOICE_AMT { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string AEON_INVOICE_AMT_PAID { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string PENDING_AEON_AMOUNT { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string PROFIT_AMOUNT { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string PROFIT_AMOUNT_IN_ACCOUNT { get; set; }
    }

    [DataContract]
    public class SERVICE_MODEL_List
    {
        [DataMember]
        public List<SERVICE_MODEL> data { get; set; }
        [DataMember]
        public List<Response> response { get; set; }
    }
    /// <summary>
    /// Shares the CUSTOMER_DB_ID key name with CUSTOMER_Model; CUSTOMER_NAME is a separate text
    /// member, not a nested customer record.
    /// </summary>
    [DataContract]
    public class SERVICE_MODEL
    {
        [DataMember(EmitDefaultValue = false)]
        public string CUSTOMER_DB_ID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SERVICE_ID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SERVICE_TYPE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SERVICE_DATE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CUSTOMER_NAME { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string REMARKS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string STATUS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CREATED_ON { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CREATED_BY { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string LASTUPDATED_BY { get; set; }
    }

    [DataContract]
    public class User_Model_List
    {
        [DataMember]
        public List<User_Model> data { get; set; }
        [DataMember]
        public List<Response> response { get; set; }
    }
    /// <summary>
    /// USERNAME, PASSWORD and NEW_PASSWORD sit beside the profile fields in one type. With
    /// EmitDefaultValue = false, any of them left null is absent from the output, so a serialized
    /// user includes these keys only when the producer sets them.
    /// </summary>
    [DataContract]
    public class User_Model
    {
        [DataMember(EmitDefaultValue = false)]
        public string USER_ID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string STATE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CITY { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string NAME { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string EMAIL { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string MOBILE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string USERNAME { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string PASSWORD { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string ROLE_ID { get; set; }
        /// <summary>
        /// STATUS and DELETED are strings whose allowed values are not defined in this type.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string STATUS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string DELETED { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string NEW_PASSWORD { get; set; }
    }

    [DataContract]
    public class VENDER_Model_List
    {
        [DataMember]
        public List<VENDER_Model> data { get; set; }
        [DataMember]
        public List<Response> response { get; set; }
    }
    /// <summary>
    /// CITY and CITY_ID are both present, so a record can carry the two values independently;
    /// CONATCT_PERSON is the wire key exactly as spelled.
    /// </summary>
    [DataContract]
    public class VENDER_Model
    {
        [DataMember(EmitDefaultValue = false)]
        public string VENDER_ID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string NAME { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CONATCT_PERSON { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string MOBILE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CITY { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CITY_ID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string ADDRESS { get; set; }
        /// <summary>
        /// TOTAL_BUSINESS_GIVEN, TOTAL_BUSINESS_PAID and TOTAL_PENDING_BUSINESS_AMOUNT are
        /// independent strings. Nothing in the class keeps pending equal to given minus paid:
        /// values of 1000, 400 and 600 agree only if the producer sets them that way.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string TOTAL_BUSINESS_GIVEN { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CREATED_ON { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CREATED_BY { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string STATE { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string STATUS { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string DELETED { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string TOTAL_BUSINESS_PAID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string TOTAL_PENDING_BUSINESS_AMOUNT { get; set; }
    }
}
