// 替身 (stand-in) for SQL Server's osql.exe: runs the -i script, batch by batch (batches are split
// at lines that are just GO), against the stand-in SQL server through System.Data.SqlClient.
// Started by the script osql.exe beside this file (see there). Built to bin/osqltds.exe.
// Usage: osql.exe [-S server] -U user -P password -d database -i script.sql ; without -S the server is OSQL_SERVER (default 127.0.0.1,1433)
using System;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;

class osql
{
    static int Main(string[] args)
    {
        string s = "", u = "", p = "", d = "", i = null;
        for (int k = 0; k + 1 < args.Length; k += 2)
        {
            switch (args[k].ToUpperInvariant())
            {
                case "-S": s = args[k + 1]; break;
                case "-U": u = args[k + 1]; break;
                case "-P": p = args[k + 1]; break;
                case "-D": d = args[k + 1]; break;
                case "-I": i = args[k + 1]; break;
            }
        }
        string server = s != "" ? s : Environment.GetEnvironmentVariable("OSQL_SERVER") ?? "127.0.0.1,1433";
        var b = new SqlConnectionStringBuilder { DataSource = server, InitialCatalog = d, UserID = u, Password = p, Encrypt = false };
        int errors = 0;
        using (var conn = new SqlConnection(b.ConnectionString))
        {
            conn.Open();
            foreach (string batch in Regex.Split(File.ReadAllText(i), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim() == "") continue;
                try { new SqlCommand(batch, conn).ExecuteNonQuery(); }
                catch (SqlException e) { errors++; Console.WriteLine(e.Message); }
            }
        }
        return errors == 0 ? 0 : 1;
    }
}
