/*
 * Records a mobile punch in two steps through one shared BAL.ManualEntryEventData object: a manual
 * entry, then a mobile clock record. The result carries "1" if both calls return and "-1" if
 * anything throws.
 */
using System;
using System.ServiceModel;
using System.Web;
using System.Timers;

namespace TimeCheckMobileWcfService.Contracts
{
        public static class MobileClockInAndOut
        {
            /// <summary>
            /// Static, so every call and every caller shares this single instance.
            /// </summary>
            public static BAL.ManualEntryEventData objManual = new BAL.ManualEntryEventData();

            public static ClockInAndOutModel InsertMobileClockInAndOut(string EmployeeId, string punchDate, string punchTime, string punchType,int UserId,string YearSettings_Id)
            {
                ClockInAndOutModel data = new ClockInAndOutModel();
                try
                {
                    // Exact, case-sensitive match; any other value, such as "clock in", is
                    // recorded as a shift out.
                    if (punchType == "Clock In")
                    {
                        // Convert.ToDateTime throws on an unparsable punchDate, which the catch
                        // turns into "-1".
                        objManual.InsertManualEntry(EmployeeId, Convert.ToDateTime(punchDate), punchDate, punchTime, "Shift In", "", "", "", 0, 0, "Shift In", 0, "Approved", DateTime.Now.ToString(), UserId,YearSettings_Id,0,2);
                    }
                    else
                    {
                        // Clock-out passes the punch date, and puts the
                        // date and time in the out-fields.
                        objManual.InsertManualEntry(EmployeeId, Convert.ToDateTime(punchDate), "", "", "", punchDate, punchTime, "Shift Out", 0, 0, "Shift Out", 0, "Approved", DateTime.Now.ToString(), UserId, YearSettings_Id, 0, 2);
                    }
                    // Reached only after InsertManualEntry returns, and repeats the same In/Out
                    // mapping.
                    objManual.InsertMobileClockInOut(EmployeeId, punchDate, punchTime, punchType == "Clock In" ? "Shift In" : "Shift Out");
                    data.responseMessage = "1";
                }
                catch (Exception)
                {
                    data.responseMessage = "-1";
                }

                return data;

            }

        }
    }
