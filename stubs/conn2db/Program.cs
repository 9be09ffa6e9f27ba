// Stand-in for the app's server page conn2db.jsp: ASP.NET Core on loopback, storing in SQLite.
// A GET query or a POST form names the call in "param": SQL_c_user, SQL_c_login, SQL_c_comment,
// SQL_c_purchase (store and answer a short message) and SQL_r_users (count the users that have a
// value in a column). The SQLite file is the setting "Database" (default conn2db.sqlite).
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;

Conn2db.Build(args).Run();

public static class Conn2db
{
    static readonly string[] UserColumns = { "device_id", "abs_coord", "relat_coord", "td_coord", "face_type", "model", "system" };

    public static WebApplication Build(string[] args)
    {
        WebApplication app = WebApplication.CreateBuilder(args).Build();
        string database = "Data Source=" + (app.Configuration["Database"] ?? "conn2db.sqlite");
        Run(database, null, "CREATE TABLE IF NOT EXISTS users (device_id TEXT PRIMARY KEY, abs_coord TEXT, relat_coord TEXT, td_coord TEXT, face_type TEXT, model TEXT, system TEXT);"
            + "CREATE TABLE IF NOT EXISTS logins (device_id TEXT, loc_lng TEXT, loc_lat TEXT, at TEXT DEFAULT CURRENT_TIMESTAMP);"
            + "CREATE TABLE IF NOT EXISTS comments (device_id TEXT, comment TEXT, at TEXT DEFAULT CURRENT_TIMESTAMP);"
            + "CREATE TABLE IF NOT EXISTS purchases (device_id TEXT, link TEXT, at TEXT DEFAULT CURRENT_TIMESTAMP);");
        app.MapMethods("/conn2db.jsp", new[] { "GET", "POST" }, (HttpRequest request) =>
        {
            Func<string, string> value = name => request.HasFormContentType && request.Form.ContainsKey(name) ? request.Form[name] : request.Query[name];
            switch (value("param"))
            {
                case "SQL_c_user":
                    Run(database, value, "INSERT INTO users (device_id, abs_coord, relat_coord, td_coord, face_type, model, system) "
                        + "VALUES (@device_id, @abs_coord, @relat_coord, @td_coord, @face_type, @model, @system) ON CONFLICT(device_id) DO UPDATE SET "
                        + "abs_coord = excluded.abs_coord, relat_coord = excluded.relat_coord, td_coord = excluded.td_coord, "
                        + "face_type = excluded.face_type, model = excluded.model, system = excluded.system", UserColumns);
                    return Results.Text("用户信息已保存");
                case "SQL_c_login":
                    Run(database, value, "INSERT INTO logins (device_id, loc_lng, loc_lat) VALUES (@device_id, @loc_lng, @loc_lat)", "device_id", "loc_lng", "loc_lat");
                    return Results.Text("登录已记录");
                case "SQL_c_comment":
                    Run(database, value, "INSERT INTO comments (device_id, comment) VALUES (@device_id, @comment)", "device_id", "comment");
                    return Results.Text("反馈成功，谢谢您的建议！");
                case "SQL_c_purchase":
                    Run(database, value, "INSERT INTO purchases (device_id, link) VALUES (@device_id, @link)", "device_id", "link");
                    return Results.Text("购买记录已保存");
                case "SQL_r_users":
                    string field = value("field");
                    if (!UserColumns.Contains(field)) return Results.Text("error: unknown field " + field, statusCode: 400);
                    return Results.Text(Run(database, value, "SELECT COUNT(*) FROM users WHERE " + field + " = @value", "value").ToString());
                default:
                    return Results.Text("error: unknown param " + value("param"), statusCode: 400);
            }
        });
        return app;
    }

    // Runs one statement with every value as a parameter; answers the first column of the first row.
    static object Run(string database, Func<string, string> value, string sql, params string[] names)
    {
        using (SqliteConnection connection = new SqliteConnection(database))
        {
            connection.Open();
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            foreach (string name in names) command.Parameters.AddWithValue("@" + name, (object)value(name) ?? DBNull.Value);
            return command.ExecuteScalar();
        }
    }
}
