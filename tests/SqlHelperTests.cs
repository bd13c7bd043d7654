using System;
using System.Data;
using System.Windows.Forms;
using HttpHelper;
using Xunit;

namespace WebHelper.Tests
{
    /// <summary>
    /// SqlHelper's jobs, with the SQL Server stand-in as the server and app.xml's connection string.
    /// </summary>
    [Collection("stand-ins")]
    public class SqlHelperTests
    {
        private readonly StandIns env;

        public SqlHelperTests(StandIns env)
        {
            this.env = env;
        }

        [Fact]
        public void Ads_ComeBackWithLinkTextTargetAndPictureInColumnsOneToThree()
        {
            env.Query("delete from T_GuangGao");
            env.Query("insert into T_GuangGao (Id, Title, Url, ImageUrl) values (@p0, @p1, @p2, @p3)", 1, "广告一", "http://ad.example/1", "http://ad.example/1.png");

            // The asserts use column positions, so select * must return Id first, followed by
            // Title, Url and ImageUrl.
            DataTable dt = new SqlHelper().GetData("select * from T_GuangGao");

            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal("广告一", dt.Rows[0][1].ToString());
            Assert.Equal("http://ad.example/1", dt.Rows[0][2].ToString());
            Assert.Equal("http://ad.example/1.png", dt.Rows[0][3].ToString());
        }

        [Fact]
        public void GetData_SwallowsAFailingStatementAndGivesAnEmptyTable()
        {
            // T_Missing is not a table; the failure must not surface as an exception.
            Assert.Equal(0, new SqlHelper().GetData("select * from T_Missing").Rows.Count);
        }

        [Fact]
        public void IsUpdate_ComparesTheNewestVersionWithAppXml()
        {
            env.Query("delete from T_Version");
            // With no version rows at all, no update is reported.
            Assert.False(new SqlHelper().IsUpdate());

            env.Query("insert into T_Version (Version, UpdateTime) values (@p0, @p1)", "1.0.0", "2026-01-01");
            Assert.False(new SqlHelper().IsUpdate());

            // An older row goes in before the newer one, so only the 1.1.0 row can make the answer
            // true.
            env.Query("insert into T_Version (Version, UpdateTime) values (@p0, @p1)", "0.9.0", "2025-01-01");
            env.Query("insert into T_Version (Version, UpdateTime) values (@p0, @p1)", "1.1.0", "2026-06-01");
            Assert.True(new SqlHelper().IsUpdate());
            env.Query("delete from T_Version");
        }

        [Fact]
        public void CheckUpdate_AsksWhenNewerAndSaysCurrentOtherwise()
        {
            env.Query("delete from T_Version");
            env.Query("insert into T_Version (Version, UpdateTime) values (@p0, @p1)", "1.0.0", "2026-01-01");
            var main = new Main();
            // Each expected array holds the prompts shown during the call. The second call answers
            // No, so no update is started.
            Assert.Equal(new[] { "已经是最新版本" }, Ui.Answering(() => main.CheckUpdate(true)));

            env.Query("insert into T_Version (Version, UpdateTime) values (@p0, @p1)", "2.0.0", "2026-06-01");
            Assert.Equal(new[] { "有新版本，是否更新？" }, Ui.Answering(() => main.CheckUpdate(true), DialogResult.No));
            env.Query("delete from T_Version");
        }

        [Fact]
        public void AddUser_RecordsTheTimeAndTheAddressFromTheIpPage()
        {
            env.Query("delete from T_User");

            new SqlHelper().AddUser();

            DataTable dt = env.Query("select OpenTime, IP from T_User");
            Assert.Equal(1, dt.Rows.Count);
            // Only the date part is compared, so the check holds whatever time of day the row was
            // written. The address is the one read from the IP page, which answers locally with
            // 127.0.0.1.
            Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), dt.Rows[0]["OpenTime"].ToString());
            Assert.Equal("127.0.0.1", dt.Rows[0]["IP"].ToString());
        }

        [Fact]
        public void AddMessage_StoresTheMessageWithTimeAndAddress()
        {
            env.Query("delete from T_Message");

            new SqlHelper().AddMessage("界面很好用");

            DataTable dt = env.Query("select Content, AddTime, IP from T_Message");
            Assert.Equal("界面很好用", dt.Rows[0]["Content"].ToString());
            Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), dt.Rows[0]["AddTime"].ToString());
            Assert.Equal("127.0.0.1", dt.Rows[0]["IP"].ToString());
        }
    }
}
