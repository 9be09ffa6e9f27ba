// The app's calls to its server (the face scan's record, logins, feedback, purchases), with the server
// stand-in started here on a free loopback port.
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

public sealed class Server : IDisposable
{
    readonly WebApplication app;
    readonly string database = Path.Combine(Directory.CreateTempSubdirectory("conn2db").FullName, "conn2db.sqlite");
    public readonly string Url;

    public Server()
    {
        // Port 0 lets the system choose a free port. The --key value pairs become configuration,
        // so Database names this file and only Warning and above is logged.
        app = Conn2db.Build(new[] { "--urls", "http://127.0.0.1:0", "--Database", database, "--Logging:LogLevel:Default", "Warning" });
        app.StartAsync().Wait();
        // After start, Urls holds the address actually bound, with its chosen port.
        Url = app.Urls.First() + "/conn2db.jsp";
    }

    /// <summary>
    /// Joins each row's columns with | and reads at most 100 rows. ToArray runs the lazy reads
    /// before the reader and connection close.
    /// </summary>
    public string[] Rows(string sql)
    {
        using (SqliteConnection connection = new SqliteConnection("Data Source=" + database))
        {
            connection.Open();
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            using (SqliteDataReader reader = command.ExecuteReader())
                return Enumerable.Range(0, 100).TakeWhile(i => reader.Read())
                    .Select(i => string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue))).ToArray();
        }
    }

    public void Dispose() { app.StopAsync().Wait(); }
}

public class ServerJobsTests
{
    static readonly string Device = SystemInfo.deviceUniqueIdentifier;

    [Fact]
    public void TheFaceScanSendsTheUsersRecord()
    {
        using (Server server = new Server())
        {
            // Reaching the try page runs the face scan, which is expected to leave one users row.
            // It holds Round, the model and system, and a relat_coord beginning 0/-0.1/0/.
            new App(server: server.Url).TryPage();
            string row = server.Rows("SELECT device_id, face_type, model, system, relat_coord FROM users").Single();
            Assert.StartsWith(Device + "|Round|" + SystemInfo.deviceModel + "|" + SystemInfo.operatingSystem + "|0/-0.1/0/", row);
        }
    }

    const string Input = "UIRoot/FeedbackPage/Input";

    [Fact]
    public void FeedbackIsSentAndTheServersReplyShownThenBackToTheTryPage()
    {
        using (Server server = new Server())
        {
            App app = new App(server: server.Url).TryPage();
            app.Run("click UIRoot/TryPage/FeedbackBtn");
            Assert.Contains("您还可以输入255个字符", app.Line("UIRoot/FeedbackPage/CommentNum"));
            // A click with an empty input sends nothing and shows no result.
            app.Run("click UIRoot/FeedbackPage/SureBtn");
            Assert.False(app.Shown("UIRoot/FeedbackPage/Result"));
            app.Run("type " + Input + " 镜腿太紧了");
            // Typing five characters leaves 250 of the 255 allowed.
            Assert.Contains("您还可以输入250个字符", app.Line("UIRoot/FeedbackPage/CommentNum"));
            Assert.Contains("hover_wen_ti_jiao", app.Line("UIRoot/FeedbackPage/SureBtn"));
            app.Run("click UIRoot/FeedbackPage/SureBtn");
            Assert.Contains("反馈成功，谢谢您的建议！", app.Line("UIRoot/FeedbackPage/Result"));
            Assert.Equal(new[] { Device + "|镜腿太紧了" }, server.Rows("SELECT device_id, comment FROM comments"));
            // 60 frames, two seconds at 1/30 s, bring back the try page.
            app.Run("frames 60");
            Assert.True(app.Shown("UIRoot/TryPage"));
            app.Run("click UIRoot/TryPage/FeedbackBtn", "type " + Input + " 镜腿太紧了", "click UIRoot/FeedbackPage/SureBtn");
            // Sending the same comment again shows the duplicate notice and adds no row.
            Assert.Contains("请不要重复反馈信息！", app.Line("UIRoot/FeedbackPage/Result"));
            Assert.Single(server.Rows("SELECT comment FROM comments"));
            app.Run("click UIRoot/FeedbackPage/Back");
            Assert.True(app.Shown("UIRoot/TryPage"));
        }
    }

    [Fact]
    public void WithTheServerDownFeedbackShowsTheError()
    {
        // The App's default address is loopback port 9, and no server is started here, so the
        // result shows the refused connection.
        App app = new App().TryPage();
        app.Run("click UIRoot/TryPage/FeedbackBtn", "type " + Input + " 好看", "click UIRoot/FeedbackPage/SureBtn");
        Assert.Contains("refused", app.Line("UIRoot/FeedbackPage/Result"));
    }

    [Fact]
    public void AKnownDevicesStartIsRecordedAsALogin()
    {
        using (Server server = new Server())
        {
            // Nothing is logged for an unknown device. After the try page has stored the user, a
            // new start logs the position, given as latitude then longitude and stored as loc_lng
            // 121.5 and loc_lat 31.2.
            new App(server: server.Url).Start("Try").Run("gps 31.2 121.5", "frames 2");
            Assert.Empty(server.Rows("SELECT * FROM logins"));
            new App(server: server.Url).TryPage();
            new App(server: server.Url).Start("Try").Run("gps 31.2 121.5", "frames 2");
            Assert.Equal(new[] { Device + "|121.5|31.2" }, server.Rows("SELECT device_id, loc_lng, loc_lat FROM logins"));
        }
    }

    [Fact]
    public void TheServerStoresPurchasesAndCountsUsersButRefusesABadField()
    {
        using (Server server = new Server())
        {
            App app = new App(server: server.Url).TryPage();
            UnityForSQL sql = UnityForSQL._instance;
            // UnityForSQL is called directly, and its result is read after one more frame.
            sql.SQL_PurchaseFun(Device, "https://shop.example/glasses/Horn01");
            app.Run("frames 1");
            Assert.Equal("购买记录已保存", sql.result);
            Assert.Equal(new[] { Device + "|https://shop.example/glasses/Horn01" }, server.Rows("SELECT device_id, link FROM purchases"));
            sql.SQL_R_UsersFun("face_type", "Round");
            app.Run("frames 1");
            Assert.Single(server.Rows("SELECT * FROM logins"));
            sql.SQL_R_UsersFun("face_type", "Oval");
            app.Run("frames 1");
            // The only stored user is Round, so counting Oval answers 0.
            Assert.Equal("0", sql.result);
            // A field that is not a users column is expected to get status 400, and the users and
            // logins tables each keep their one row.
            sql.SQL_R_UsersFun("device_id = device_id; DROP TABLE users; --", "x");
            app.Run("frames 1");
            Assert.StartsWith("400", sql.result);
            Assert.Single(server.Rows("SELECT * FROM users"));
            Assert.Single(server.Rows("SELECT * FROM logins"));
        }
    }
}
