// A stand-in for the product's Microsoft SQL Server (for local runs and tests), not a real SQL Server.
// Runs one statement on SQLite (one shared connection, one statement at a time) and hands back
// its result sets and changed-row count.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public enum ColumnKind { Text, Integer, Real }

    public sealed class ResultSet
    {
        public string[] Names;
        public ColumnKind[] Kinds;
        public List<object[]> Rows = new List<object[]>();
    }

    public sealed class Outcome
    {
        public List<ResultSet> Sets = new List<ResultSet>();
        public int Changed;
        public string Error;
    }

    public sealed class Database
    {
        private static readonly Regex Top = new Regex(@"^\s*select\s+top\s+(\d+)\s+(.*?)[\s;]*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly SqliteConnection connection;
        private readonly object gate = new object();

        public Database(SqliteConnection connection)
        {
            this.connection = connection;
        }

        /// <summary>SQL Server's "select top N ..." is SQLite's "select ... limit N"; nothing else is rewritten.</summary>
        public static string Rewrite(string sql)
        {
            // Only a select top N at the very start is rewritten. Unlike SQL Server, other T-SQL,
            // such as TOP (N) in parentheses or a TOP inside a subquery, reaches SQLite unchanged
            // and fails there.
            Match m = Top.Match(sql);
            return m.Success ? "select " + m.Groups[2].Value + " limit " + m.Groups[1].Value : sql;
        }

        public Outcome Execute(string sql, IList<KeyValuePair<string, object>> parameters)
        {
            var outcome = new Outcome();
            lock (gate)
            {
                try
                {
                    using (SqliteCommand cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = Rewrite(sql);
                        foreach (KeyValuePair<string, object> p in parameters)
                            cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
                        using (SqliteDataReader reader = cmd.ExecuteReader())
                        {
                            do
                            {
                                if (reader.FieldCount == 0)
                                    continue;
                                var set = new ResultSet { Names = new string[reader.FieldCount] };
                                for (int i = 0; i < set.Names.Length; i++)
                                    set.Names[i] = reader.GetName(i);
                                while (reader.Read())
                                {
                                    var row = new object[reader.FieldCount];
                                    reader.GetValues(row);
                                    set.Rows.Add(row);
                                }
                                set.Kinds = new ColumnKind[set.Names.Length];
                                for (int i = 0; i < set.Kinds.Length; i++)
                                    set.Kinds[i] = KindOf(set.Rows, i, DeclaredType(reader, i));
                                outcome.Sets.Add(set);
                            } while (reader.NextResult());
                            outcome.Changed = Math.Max(0, reader.RecordsAffected);
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failing statement drops the result sets of the batch's earlier statements
                    // and sends only the error, whereas SQL Server sends those earlier results
                    // before the error.
                    outcome.Sets.Clear();
                    outcome.Error = e.Message;
                }
            }
            return outcome;
        }

        private static string DeclaredType(SqliteDataReader reader, int ordinal)
        {
            try { return reader.GetDataTypeName(ordinal).ToUpperInvariant(); }
            catch (InvalidOperationException) { return ""; }
        }

        /// <summary>The values decide; a column with no values goes by its declared type.</summary>
        private static ColumnKind KindOf(List<object[]> rows, int ordinal, string declared)
        {
            bool any = false, allInteger = true, allNumber = true;
            foreach (object[] row in rows)
            {
                object v = row[ordinal];
                if (v is DBNull) continue;
                any = true;
                if (!(v is long)) allInteger = false;
                if (!(v is long) && !(v is double)) allNumber = false;
            }
            if (any)
                return allInteger ? ColumnKind.Integer : allNumber ? ColumnKind.Real : ColumnKind.Text;
            if (declared.Contains("INT")) return ColumnKind.Integer;
            if (declared.Contains("REAL") || declared.Contains("FLOA") || declared.Contains("DOUB")) return ColumnKind.Real;
            return ColumnKind.Text;
        }
    }
}
