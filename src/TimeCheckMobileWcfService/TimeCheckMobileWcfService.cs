using System.Web.Services;

namespace TimeCheckMobileWcfService.Contracts
{
    /// <summary>The mobile clock-in answer: "1" saved, "-1" not saved.</summary>
    public class ClockInAndOutModel
    {
        public string responseMessage;
    }
}

namespace TimeCheckMobileWcfService
{
    /// <summary>The mobile clock-in service (web/TimeCheckMobileWcfService.asmx): hands each punch on to the contract.</summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [System.Web.Script.Services.ScriptService]
    public class MobileService : WebService
    {
        [WebMethod]
        public Contracts.ClockInAndOutModel InsertMobileClockInAndOut(string EmployeeId, string punchDate, string punchTime, string punchType, int UserId, string YearSettings_Id)
        {
            return Contracts.MobileClockInAndOut.InsertMobileClockInAndOut(EmployeeId, punchDate, punchTime, punchType, UserId, YearSettings_Id);
        }
    }
}
