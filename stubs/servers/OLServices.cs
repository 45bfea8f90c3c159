// Stand-in for the online licence service's web reference (OLServices.OL_Services: InsertRequest,
// LicenseActivate), as the licence request and licence update pages call it. Each call is
// posted, with its arguments as form fields, to Web.config's OLServices.OL_Services address + "/" + the
// method name; the answer is a DataSet in XML. The server there (stubs/servers/licence_server.py)
// always refuses.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;

namespace OLServices
{
    public class OL_Services
    {
        public string Url { get; set; } = ConfigurationManager.AppSettings["OLServices.OL_Services"];

        public DataSet InsertRequest(long requestID, string company, string address1, string address2, string city,
            string zipCode, string state, string country, string phoneNo, string faxNo, string mobileNo, string emailId,
            string secondEmailId, long concurrentUsers, long employees, long terminals, string versionType,
            string versionNumber, string macAddress, string user, string remarks)
        {
            return Call("InsertRequest", "requestID", requestID, "company", company, "address1", address1,
                "address2", address2, "city", city, "zipCode", zipCode, "state", state, "country", country,
                "phoneNo", phoneNo, "faxNo", faxNo, "mobileNo", mobileNo, "emailId", emailId,
                "secondEmailId", secondEmailId, "concurrentUsers", concurrentUsers, "employees", employees,
                "terminals", terminals, "versionType", versionType, "versionNumber", versionNumber,
                "macAddress", macAddress, "user", user, "remarks", remarks);
        }

        public DataSet LicenseActivate(short requestID, bool online)
        {
            return Call("LicenseActivate", "requestID", requestID, "online", online);
        }

        DataSet Call(string method, params object[] nameValues)
        {
            var fields = new NameValueCollection();
            for (int i = 0; i < nameValues.Length; i += 2)
                fields.Add((string)nameValues[i], Convert.ToString(nameValues[i + 1]));
            using (var web = new WebClient())
            {
                var answer = new DataSet();
                answer.ReadXml(new MemoryStream(web.UploadValues(Url.TrimEnd('/') + "/" + method, fields)), XmlReadMode.ReadSchema);
                return answer;
            }
        }
    }
}
