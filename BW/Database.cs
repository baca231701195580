/*
 * Every query opens its own SQLite connection and runs the schema script before the requested SQL.
 * Each value is bound in order as @p0, @p1 and so on. Table loads the whole result into a
 * DataTable that is detached from its loading DataSet. Rows and Row build objects from that table,
 * and Scalar reads a single value. Report places a caller's DataTable next to a one-row header
 * table and writes both as XML with schema.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace Encore.ReportsManagement.BW;

/// <summary>
/// Runs SQL with values @p0, @p1… on the file ENCORE_REPORTS_DB names (default Encore.db), after Schema.sql; maps rows by column name.
/// </summary>
internal static class Database
{
    /// <summary>
    /// Read once, when the class is first used, from the assembly's embedded resource.
    /// </summary>
    private static readonly string Schema = new StreamReader(typeof(Database).Assembly.GetManifestResourceStream("Schema.sql")).ReadToEnd();

    /// <summary>
    /// The connection is disposed when read returns, so read must finish all reading before it
    /// hands back its result.
    /// </summary>
    private static T Run<T>(string sql, object[] values, Func<SqliteCommand, T> read)
    {
        using SqliteConnection connection = new SqliteConnection("Data Source=" + (Environment.GetEnvironmentVariable("ENCORE_REPORTS_DB") ?? "Encore.db"));
        connection.Open();
        using SqliteCommand command = connection.CreateCommand();
        // The schema runs before every statement and with no parameters bound, so it must run
        // cleanly on a database that already has its tables.
        command.CommandText = Schema;
        command.ExecuteNonQuery();
        command.CommandText = sql;
        for (int i = 0; i < values.Length; i++)
        {
            // A C# null is sent as DBNull, which reaches SQLite as NULL.
            command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
        }
        return read(command);
    }

    internal static DataTable Table(string sql, params object[] values) => Run(sql, values, command =>
    {
        // Without constraints: a joined query may repeat a key.
        DataSet loaded = new DataSet { EnforceConstraints = false };
        using SqliteDataReader reader = command.ExecuteReader();
        // Load reads every row before the reader and connection close.
        loaded.Load(reader, LoadOption.OverwriteChanges, "Table");
        DataTable table = loaded.Tables[0];
        // The table is detached here so that Report can add it to another DataSet, because a table
        // can belong to only one DataSet.
        loaded.Tables.Remove(table);
        table.Constraints.Clear();
        return table;
    });

    /// <summary>
    /// Columns are matched to properties by exact name, and columns with no matching property are
    /// skipped. A NULL leaves the property at its default. Values are converted to the property's
    /// type, or to the inner type for a nullable property, so a SQLite integer, which arrives as
    /// Int64, fits an int or int? property.
    /// </summary>
    internal static List<T> Rows<T>(string sql, params object[] values) where T : new() => Table(sql, values).Rows.Cast<DataRow>().Select(row =>
    {
        T item = new T();
        foreach (DataColumn column in row.Table.Columns)
        {
            var property = typeof(T).GetProperty(column.ColumnName);
            if (property != null && row[column] != DBNull.Value)
            {
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                property.SetValue(item, Convert.ChangeType(row[column], type, CultureInfo.InvariantCulture));
            }
        }
        return item;
    }).ToList();

    /// <summary>
    /// Returns null when the query yields no row.
    /// </summary>
    internal static T Row<T>(string sql, params object[] values) where T : new() => Rows<T>(sql, values).FirstOrDefault();

    /// <summary>
    /// Returns null both when there is no row and when the first column is NULL.
    /// </summary>
    internal static object Scalar(string sql, params object[] values) => Run(sql, values, command => command.ExecuteScalar() is object value && value != DBNull.Value ? value : null);

    // A report: the data set named after it, of a Header table of the given values and the Details table, as XML with its schema.
    internal static MemoryStream Report(string name, DataTable details, params (string Name, object Value)[] header)
    {
        DataSet report = new DataSet(name);
        DataTable headerTable = report.Tables.Add("Header");
        foreach ((string column, object value) in header)
        {
            // Each column takes the runtime type of its value. A null value gives a string column
            // that holds DBNull.
            headerTable.Columns.Add(column, value?.GetType() ?? typeof(string));
        }
        headerTable.Rows.Add(header.Select(h => h.Value ?? DBNull.Value).ToArray());
        // The caller's table is renamed and moved into this data set.
        details.TableName = "Details";
        report.Tables.Add(details);
        MemoryStream stream = new MemoryStream();
        report.WriteXml(stream, XmlWriteMode.WriteSchema);
        // The stream is rewound so a reader starts at the XML's beginning.
        stream.Position = 0;
        return stream;
    }
}
