/*
 * Wraps id/text pairs in the same data-plus-Response reply shape as the other list types, reusing
 * Response from WcfService1.MODEL despite this file's differently cased namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using WcfService1.MODEL;

namespace WcfService1.Model
{
    [DataContract]
    public class Select2list
    {
        [DataMember]
        public List<Select2> data { get; set; }
        [DataMember]
        public List<Response> response { get; set; }
    }

    [DataContract]
    public class Select2
    {
        [DataMember]
        public string id { get; set; }
        [DataMember]
        public string text { get; set; }
        
    }
}
