/*
 * Runs SQL Server commands over one connection per instance, built from the connection string that
 * ConfigHelper reads from app.xml. Each method opens that connection itself and closes it in a
 * finally block, so calls on one instance must run one at a time. IsUpdate compares the newest
 * stored version with the local config. GetData fills a table from a given SQL string. AddMessage
 * and AddUser insert rows stamped with the current time and the text returned by LinkHelper.GetIP,
 * and they swallow any failure.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

namespace HttpHelper
{
    public class SqlHelper
    {
        private SqlConnection con;
        public SqlHelper()
        {
            con = new SqlConnection(new ConfigHelper().ConnectionString);
        }

        /// <summary>
        /// 判断是否有新版本
        /// </summary>
        /// <returns></returns>
        public bool IsUpdate()
        {
            ConfigHelper config = new ConfigHelper();
            SqlCommand cmd = new SqlCommand("select top 1 Version from T_Version order by UpdateTime desc", con);
            // Open sits outside the try, so a failed open throws to the caller instead of
            // returning false.
            con.Open();
            object obj;
            try
            {
                obj = cmd.ExecuteScalar();
            }
            finally
            {
                con.Close();
            }
            // An empty table yields null, which means no update. Any stored version that differs
            // from the local one, whether higher or lower, counts as an update.
            if (obj == null)
                return false;
            string version = obj.ToString();
            if (version != config.Version)
                return true;
            return false;
        }

        public DataTable GetData(string sql)
        {
            DataTable dt = new DataTable();
            try
            {
                SqlCommand cmd = new SqlCommand(sql, con);
                con.Open();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                // Any error leaves dt as filled so far, usually empty, and nothing is reported, so
                // callers cannot tell a failure from an empty result.
                da.Fill(dt);
            }
            catch (Exception)
            {

            }
            finally
            {
                con.Close();
            }
            return dt;
        }

        public void AddMessage(string message)
        {
            try
            {
                con.Open();
                string sql = "insert into T_Message (Content,AddTime,IP) values(@content,@addTime,@ip)";
                SqlParameter para1 = new SqlParameter("@content", message);
                // The timestamp is sent as a minute-precision string in yyyy-MM-dd HH:mm form, not
                // as a DateTime value.
                SqlParameter para2 = new SqlParameter("@addTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                // GetIP makes a web request while the connection is already open. If it throws,
                // the insert is skipped silently.
                SqlParameter para3 = new SqlParameter("@ip", LinkHelper.GetIP());
                SqlCommand cmd = new SqlCommand(sql, con);
                cmd.Parameters.Add(para1);
                cmd.Parameters.Add(para2);
                cmd.Parameters.Add(para3);
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {

            }
            finally
            {
                con.Close();
            }
        }

        public void AddUser()
        {
            try
            {
                con.Open();
                string sql = "insert into T_User ([OpenTime],[IP]) values (@openTime,@ip)";
                // The same string timestamp and GetIP lookup as in AddMessage, so a failed lookup
                // here also drops the row silently.
                SqlParameter para1 = new SqlParameter("@openTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                SqlParameter para2 = new SqlParameter("@ip", LinkHelper.GetIP());
                SqlCommand cmd = new SqlCommand(sql, con);
                cmd.Parameters.Add(para1);
                cmd.Parameters.Add(para2);
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {

            }
            finally
            {
                con.Close();
            }
        }

    }
}
