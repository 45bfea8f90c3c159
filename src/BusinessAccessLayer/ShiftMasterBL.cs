/*
 * Sends one shift record to the spTMGShiftMaster stored procedure and returns the row count that
 * ExecuteNonQuery gives back. The @operation value chooses between insert and update. Both methods
 * read every value from the ShiftMasterBE item, run on that item's _DataConnector connection, and
 * pass the sqlTrans field as the command's transaction. Date strings first go through ConvertDate,
 * which swaps their first two slash-separated parts before they are sent or parsed.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using DataAccessLayer;
using System.DirectoryServices;
using Microsoft.Practices.EnterpriseLibrary.Data;

public class ShiftMasterBL
{
    UserManagment ObjUM = new UserManagment();
    SqlTransaction sqlTrans;

    public int InsertData(ShiftMasterBE item)
    {
        int result = 0; //If Failed Return value = 0     
        try
        {
            SqlCommand cmd = new SqlCommand("spTMGShiftMaster", item._DataConnector.Connection, sqlTrans);
            cmd.CommandType = CommandType.StoredProcedure;            

            cmd.Parameters.AddWithValue("@operation", Convert.ToInt32(DBHelper.Operation.Inserted));
            cmd.Parameters.AddWithValue("@ShiftName", item.ShiftName);
            cmd.Parameters.AddWithValue("@ShiftCode", item.ShiftCode);
            // CreateDate is sent as the swapped string, not as a DateTime. ConvertDate runs twice
            // here, once for the empty test and once for the value.
            cmd.Parameters.AddWithValue("@CreateDate", String.IsNullOrEmpty(ConvertDate(item.CreateDate)) ? null : ConvertDate(item.CreateDate));
            cmd.Parameters.AddWithValue("@Status", Convert.ToBoolean(item.Status));  
            cmd.Parameters.AddWithValue("@CreateUserKey", ObjUM.GetUserKey(item.LoginName, item._DataConnector));
            cmd.Parameters.AddWithValue("@ShiftInTime", item.ShiftInTime);
            cmd.Parameters.AddWithValue("@ShiftOutTime", item.ShiftOutTime);

            // Each break time is swapped by ConvertDate and then parsed by Convert.ToDateTime with
            // the current culture. A null or empty input becomes a null DateTime? instead. A
            // non-empty value with fewer than three slash-separated parts makes ConvertDate throw,
            // so the command is never run.
            cmd.Parameters.AddWithValue("@BreakStartTime1", String.IsNullOrEmpty(ConvertDate(item.BreakStartTime1)) ? (DateTime?)null : Convert.ToDateTime(ConvertDate(item.BreakStartTime1)));
            cmd.Parameters.AddWithValue("@BreakEndTime1", String.IsNullOrEmpty(ConvertDate(item.BreakEndTime1)) ? (DateTime?)null : Convert.ToDateTime(ConvertDate(item.BreakEndTime1)));

            cmd.Parameters.AddWithValue("@BreakStartTime2", String.IsNullOrEmpty(ConvertDate(item.BreakStartTime2)) ? (DateTime?)null : Convert.ToDateTime(ConvertDate(item.BreakStartTime2)));
            cmd.Parameters.AddWithValue("@BreakEndTime2", String.IsNullOrEmpty(ConvertDate(item.BreakEndTime2)) ? (DateTime?)null : Convert.ToDateTime(ConvertDate(item.BreakEndTime2)));
            
            // ExecuteNonQuery needs the connector's connection to be open already. Its
            // affected-row count replaces the initial 0.
            result = cmd.ExecuteNonQuery();
        }
        catch (Exception ex)
        {

        }

        return Convert.ToInt32(result);
    }

    //Update Data
    public int UpdateData(ShiftMasterBE item)
    {
        int result = 0; //If Failed Return value = 0     
        try
        {
            SqlCommand cmd = new SqlCommand("spTMGShiftMaster", item._DataConnector.Connection, sqlTrans);
            cmd.CommandType = CommandType.StoredProcedure;

            // The parameter set matches InsertData; between the two calls only the @operation
            // value differs.
            cmd.Parameters.AddWithValue("@operation", Convert.ToInt32(DBHelper.Operation.Update));
            cmd.Parameters.AddWithValue("@ShiftName", item.ShiftName);
            cmd.Parameters.AddWithValue("@ShiftCode", item.ShiftCode);
            cmd.Parameters.AddWithValue("@CreateDate", String.IsNullOrEmpty(ConvertDate(item.CreateDate)) ? null : ConvertDate(item.CreateDate));
            cmd.Parameters.AddWithValue("@Status", Convert.ToBoolean(item.Status));
            cmd.Parameters.AddWithValue("@CreateUserKey", ObjUM.GetUserKey(item.LoginName, item._DataConnector));
            cmd.Parameters.AddWithValue("@ShiftInTime", item.ShiftInTime);
            cmd.Parameters.AddWithValue("@ShiftOutTime", item.ShiftOutTime);

            cmd.Parameters.AddWithValue("@BreakStartTime1", String.IsNullOrEmpty(ConvertDate(item.BreakStartTime1)) ? (DateTime?)null : Convert.ToDateTime(ConvertDate(item.BreakStartTime1)));
            cmd.Parameters.AddWithValue("@BreakEndTime1", String.IsNullOrEmpty(ConvertDate(item.BreakEndTime1)) ? (DateTime?)null : Convert.ToDateTime(ConvertDate(item.BreakEndTime1)));

            cmd.Parameters.AddWithValue("@BreakStartTime2", String.IsNullOrEmpty(ConvertDate(item.BreakStartTime2)) ? (DateTime?)null : Convert.ToDateTime(ConvertDate(item.BreakStartTime2)));
            cmd.Parameters.AddWithValue("@BreakEndTime2", String.IsNullOrEmpty(ConvertDate(item.BreakEndTime2)) ? (DateTime?)null : Convert.ToDateTime(ConvertDate(item.BreakEndTime2)));

            result = cmd.ExecuteNonQuery();
        }
        catch (Exception ex)
        {

        }

        return Convert.ToInt32(result);
    }

    /// <summary>
    /// Swaps the first two '/'-separated parts and keeps the third, so "a/b/c" becomes "b/a/c";
    /// anything after a third slash is dropped. Null or empty input returns an empty string. Input
    /// with fewer than three parts throws IndexOutOfRangeException.
    /// </summary>
    public static string ConvertDate(string strDate)
    {
        if (strDate != null && strDate != "" && strDate.Length > 0)
        {
            string[] arr = strDate.Split('/');
            string convDate = arr[1] + "/" + arr[0] + "/" + arr[2];
            return convDate;
        }
        return "";

    }
}
