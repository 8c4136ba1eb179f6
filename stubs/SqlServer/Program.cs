// Stand-in for Microsoft SQL Server, which can't be had here. It listens on 127.0.0.1, speaks the
// part of TDS that System.Data.SqlClient uses (PRELOGIN without encryption, LOGIN7, SQL batches,
// RPC of stored procedures and sp_executesql, transactions, bulk load, attention) and hands every
// statement to MariaDB through MySqlConnector. The login's user, password and database are
// MariaDB's.
//   usage: SqlServer <TDS port> <MariaDB port>
using System.Collections.Concurrent;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServer;

static class Program
{
    static void Main(string[] args)
    {
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{args[0]}, MariaDB on 127.0.0.1:{args[1]}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;      // each reply goes out at once (else ~100 ms a connection in delayed ACKs)
            new Thread(() => new Session(client.GetStream(), args[1]).Run()) { IsBackground = true }.Start();
        }
    }
}

// An error with a SQL Server number (the stand-in's own, not MariaDB's).
class SqlError(int number, string message) : Exception(message)
{
    public int Number = number;
}

class Param
{
    public string Name;
    public byte Status;
    public TdsType Type;
    public object Value;
    public bool Output => (Status & 1) != 0;
    public string Key => Name.Trim().TrimStart('@');
}

class Session(Stream s, string dbPort)
{
    const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
    // What SqlClient sends by itself for SqlCommandBuilder (schema and key info) and SqlBulkCopy.
    static readonly Regex SetOption = new(@"\bSET\s+(FMTONLY|NO_BROWSETABLE)\s+(ON|OFF)\s*;?", I);
    static readonly Regex BulkInfo = new(@"^select @@trancount; SET FMTONLY ON select \* from (.+) SET FMTONLY OFF exec .*sp_tablecollations\w* N'.*'$", I);
    static readonly Regex InsertBulk = new(@"^\s*insert\s+bulk\s+(.+?)\s*\(", I);
    // The project's drop-if-exists forms, the second with a statement built by quotename.
    static readonly Regex IfExists = new(@"^\s*if\s+exists\s*\(\s*select\s+1\s+from\s+sysobjects\s+where\s+id\s*=\s*object_id\s*\(\s*(@\w+|N?'[^']*')\s*\)\s+and\s+type\s*=\s*'U'\s*\)\s*(.*)$", I);
    static readonly Regex BuiltStatement = new(@"^begin\s+declare\s+(@\w+)\s+nvarchar\s*\(\s*\d+\s*\)\s*;?\s*set\s+\1\s*=\s*N?'([^']*)'\s*\+\s*quotename\s*\(\s*(@\w+)\s*\)\s*;?\s*exec\s+sp_executesql\s+\1\s*;?\s*end\s*;?\s*$", I);
    static readonly ConcurrentDictionary<string, List<(string Name, string Mode)>> ProcParams = new(StringComparer.OrdinalIgnoreCase);

    readonly TdsWriter w = new();
    MySqlConnection db;
    MySqlTransaction tx;
    long txId;
    bool fmtOnly, browse;
    string bulkTable;

    public void Run()
    {
        try
        {
            for (Message m; (m = Tds.Read(s)) != null;)
            {
                // Only the open transaction and the two options are reset here; SQL Server's
                // connection reset also clears temporary tables and other session state.
                if ((m.Status & 0x08) != 0) { fmtOnly = browse = false; tx?.Rollback(); tx = null; }
                switch (m.Type)
                {
                    case Tds.PreLogin: PreLogin(); break;
                    case Tds.Login7: if (!Login(m.Data)) { w.Send(s); return; } break;
                    case Tds.SqlBatch: Batch(m.Data); break;
                    case Tds.Rpc: Rpc(m.Data); break;
                    case Tds.TransactionManager: Transaction(m.Data); break;
                    case Tds.BulkLoad: BulkLoad(m.Data); break;
                    case Tds.Attention: w.Done(Tds.Done, Tds.Attn, 0, 0); break;
                    default: return;
                }
                w.Send(s);
            }
        }
        catch (Exception e)
        {
            if (e is not IOException) Console.WriteLine(e);
        }
        finally { tx?.Dispose(); db?.Dispose(); s.Dispose(); }
    }

    void PreLogin()
    {
        // VERSION 11.0, ENCRYPTION not supported, INSTOPT ok, THREADID empty, MARS off.
        byte[] options = { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF };
        w.Bytes(options);
        w.Bytes(new byte[] { 11, 0, 0, 0, 0, 0, 2, 0, 0 });
    }

    bool Login(byte[] data)
    {
        var r = new TdsReader(data);
        string Field(int at, bool password = false)
        {
            r.Pos = at;
            int off = r.U16(), len = r.U16();
            r.Pos = off;
            var b = r.Bytes(len * 2);
            if (password)
                for (int i = 0; i < b.Length; i++) { int x = b[i] ^ 0xA5; b[i] = (byte)(x << 4 | x >> 4); }
            return System.Text.Encoding.Unicode.GetString(b);
        }
        string user = Field(40), database = Field(68);
        try
        {
            db = new MySqlConnection(new MySqlConnectionStringBuilder
            {
                Server = "127.0.0.1", Port = uint.Parse(dbPort), UserID = user, Password = Field(44, true),
                Database = database, ConvertZeroDateTime = true,
            }.ConnectionString);
            db.Open();
        }
        catch (MySqlException e)
        {
            w.Message(true, 18456, 14, $"Login failed for user '{user}'. {e.Message}");
            w.Done(Tds.Done, Tds.Error, 0, 0);
            return false;
        }
        w.EnvChange(1, t => { t.BVarChar(database); t.BVarChar("master"); });
        w.EnvChange(7, t => { t.U8(5); t.Bytes(Tds.Collation); t.U8(0); });
        w.Token(0xAD, t => { t.U8(1); t.Bytes(new byte[] { 0x74, 0, 0, 4 }); t.BVarChar("Microsoft SQL Server"); t.Bytes(new byte[] { 11, 0, 0, 0 }); });
        // The packet size the client asks for is ignored and 4096 is always granted, where SQL
        // Server grants the size asked for within its limits.
        w.EnvChange(4, t => { t.BVarChar(Tds.PacketSize.ToString()); t.BVarChar(Tds.PacketSize.ToString()); });
        w.Done(Tds.Done, 0, 0, 0);
        return true;
    }

    void Batch(byte[] data)
    {
        var r = new TdsReader(data);
        r.SkipAllHeaders();
        string sql = r.Ucs2((data.Length - r.Pos) / 2);
        long affected = -1;
        try
        {
            var bulk = BulkInfo.Match(sql.Trim());
            if (bulk.Success) BulkCopyInfo(bulk.Groups[1].Value);
            else if (InsertBulk.Match(sql) is { Success: true } ins) bulkTable = ins.Groups[1].Value;
            else
            {
                // The options hold for the statements after them in the batch.
                int at = 0;
                foreach (Match o in SetOption.Matches(sql).Append(null))
                {
                    string part = o == null ? sql[at..] : sql[at..o.Index];
                    if (part.Trim().Length > 0) affected = Text(part, new List<Param>(), false);
                    if (o == null) break;
                    bool on = o.Groups[2].Value.Equals("ON", StringComparison.OrdinalIgnoreCase);
                    if (o.Groups[1].Value.Equals("FMTONLY", StringComparison.OrdinalIgnoreCase)) fmtOnly = on; else browse = on;
                    at = o.Index + o.Length;
                }
            }
            // One DONE closes the whole batch with the last statement's count, where SQL Server
            // sends a DONE for each statement.
            w.Done(Tds.Done, affected >= 0 ? Tds.Count : 0, Tds.OtherCmd, Math.Max(0, affected));
        }
        catch (Exception e)
        {
            Fail(e, Tds.Done);
        }
    }

    void Rpc(byte[] data)
    {
        var r = new TdsReader(data);
        r.SkipAllHeaders();
        try
        {
            int nameLen = r.U16();
            string proc = nameLen == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "") : r.Ucs2(nameLen);
            proc = proc.Split('.').Last().Trim('[', ']');
            r.U16();
            var ps = new List<Param>();
            while (r.More && r.Peek is not (0xFF or 0x80))
            {
                var p = new Param { Name = r.BVarChar(), Status = r.U8(), Type = TdsType.Read(r) };
                p.Value = p.Type.ReadValue(r);
                ps.Add(p);
            }
            long affected = proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)
                ? Text((string)ps[0].Value, ps.Skip(2).ToList(), true)
                : Call(proc, ps);
            // The return status is always 0, where SQL Server sends the procedure's RETURN value.
            w.U8(0x79); w.I32(0);
            for (int i = 0; i < ps.Count; i++)
            {
                var p = ps[i];
                if (!p.Output) continue;
                w.U8(0xAC); w.U16(i); w.BVarChar(p.Name); w.U8(1); w.I32(0); w.U16(1);
                p.Type.Write(w);
                p.Type.WriteValue(w, p.Value);
            }
            w.Done(Tds.DoneProc, affected >= 0 ? Tds.Count : 0, Tds.OtherCmd, Math.Max(0, affected));
        }
        catch (Exception e)
        {
            Fail(e, Tds.DoneProc);
        }
    }

    // A stored procedure, by the names of its parameters. A parameter that the caller leaves out is
    // NULL (the procedure gives it its default); one that the procedure lacks is an error, as in SQL Server.
    long Call(string proc, List<Param> ps)
    {
        var decl = ProcParams.GetOrAdd(proc, _ =>
        {
            var list = new List<(string, string)>();
            using var q = Command("select p.PARAMETER_NAME, p.PARAMETER_MODE from information_schema.ROUTINES r " +
                "left join information_schema.PARAMETERS p on p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA and p.SPECIFIC_NAME = r.ROUTINE_NAME and p.ORDINAL_POSITION > 0 " +
                "where r.ROUTINE_SCHEMA = database() and r.ROUTINE_NAME = @n and r.ROUTINE_TYPE = 'PROCEDURE' order by p.ORDINAL_POSITION");
            q.Parameters.AddWithValue("@n", proc);
            using var rd = q.ExecuteReader();
            while (rd.Read()) list.Add((rd.IsDBNull(0) ? null : rd.GetString(0), rd.IsDBNull(1) ? null : rd.GetString(1)));
            return list.Count == 0 ? null : list.Where(p => p.Item1 != null).ToList();
        });
        if (decl == null)
        {
            ProcParams.TryRemove(proc, out _);
            throw new SqlError(2812, $"Could not find stored procedure '{proc}'.");
        }
        var extra = ps.FirstOrDefault(p => !decl.Any(d => d.Name.Equals(p.Key, StringComparison.OrdinalIgnoreCase)));
        if (extra != null) throw new SqlError(8144, $"Procedure or function {proc} has too many arguments specified ({extra.Name}).");

        using var cmd = Command(proc);
        cmd.CommandType = CommandType.StoredProcedure;
        foreach (var (name, mode) in decl)
        {
            var given = ps.Find(p => p.Key.Equals(name, StringComparison.OrdinalIgnoreCase));
            cmd.Parameters.Add(new MySqlParameter("@" + name, given?.Value ?? DBNull.Value)
            {
                Direction = mode == "OUT" ? ParameterDirection.Output : mode == "INOUT" ? ParameterDirection.InputOutput : ParameterDirection.Input,
            });
        }
        long affected;
        using (var rd = cmd.ExecuteReader()) affected = Results(rd, Tds.DoneInProc);
        foreach (var p in ps.Where(p => p.Output))
            p.Value = cmd.Parameters["@" + decl.First(d => d.Name.Equals(p.Key, StringComparison.OrdinalIgnoreCase)).Name].Value;
        return affected;
    }

    // A text command (a batch, or sp_executesql with its parameters).
    long Text(string sql, List<Param> ps, bool inProc)
    {
        string Value(string token) => token.StartsWith('@')
            ? Convert.ToString(ps.First(p => p.Key.Equals(token[1..], StringComparison.OrdinalIgnoreCase)).Value)
            : token.TrimStart('N', 'n').Trim('\'').Replace("''", "'");
        var exists = IfExists.Match(sql);
        if (exists.Success)
        {
            using var q = Command("select count(*) from information_schema.TABLES where TABLE_SCHEMA = database() and TABLE_NAME = @n");
            q.Parameters.AddWithValue("@n", Regex.Replace(Value(exists.Groups[1].Value), @"^(\[?dbo\]?\.)|[\[\]]", ""));
            if (Convert.ToInt64(q.ExecuteScalar()) == 0) return -1;
            sql = exists.Groups[2].Value;
            var built = BuiltStatement.Match(sql);
            if (built.Success) sql = built.Groups[2].Value + "[" + Value(built.Groups[3].Value).Replace("]", "]]") + "]";
        }
        using var cmd = Command(TSql.Translate(sql));
        foreach (var p in ps) cmd.Parameters.AddWithValue("@" + p.Key, p.Value ?? DBNull.Value);
        using var rd = cmd.ExecuteReader();
        return Results(rd, inProc ? Tds.DoneInProc : Tds.Done);
    }

    MySqlCommand Command(string sql) => new MySqlCommand(sql, db, tx);

    // Every result set as COLMETADATA and ROWs; returns MariaDB's count of rows changed (-1: none).
    long Results(MySqlDataReader rd, byte done)
    {
        do
        {
            if (rd.FieldCount == 0) continue;
            var cols = rd.GetColumnSchema();
            var types = cols.Select((c, i) => TdsType.ForColumn(rd.GetFieldType(i), c)).ToArray();
            for (int i = 0; i < cols.Count; i++) if (cols[i].AllowDBNull == false) types[i].NotNull();
            w.U8(0x81); w.U16(cols.Count);
            for (int i = 0; i < cols.Count; i++)
            {
                var c = cols[i];
                w.I32(0);
                w.U16((c.AllowDBNull != false ? 1 : 0) | (string.IsNullOrEmpty(c.BaseColumnName) ? 0 : 8) | (c.IsAutoIncrement == true ? 0x10 : 0));
                types[i].Write(w);
                w.BVarChar(c.ColumnName);
            }
            if (browse) BrowseInfo(cols);
            long n = 0;
            while (!fmtOnly && rd.Read())
            {
                // A value that can't be sent fails before any byte of its row is written.
                var row = new TdsWriter();
                row.U8(0xD1);
                for (int i = 0; i < types.Length; i++) types[i].WriteValue(row, rd.IsDBNull(i) ? null : rd.GetValue(i));
                w.Append(row);
                n++;
            }
            w.Done(done, Tds.More | Tds.Count, Tds.SelectCmd, n);
        } while (rd.NextResult());
        return rd.RecordsAffected;
    }

    // Key-info reads (SqlCommandBuilder) also want the base table of each column and its key.
    void BrowseInfo(IReadOnlyList<System.Data.Common.DbColumn> cols)
    {
        var tables = cols.Select(c => c.BaseTableName).Where(t => !string.IsNullOrEmpty(t)).Distinct().ToList();
        w.Token(0xA4, t => tables.ForEach(n => { t.U8(1); t.UsVarChar(n); }));
        w.Token(0xA5, t =>
        {
            for (int i = 0; i < cols.Count; i++)
            {
                var c = cols[i];
                int table = tables.IndexOf(c.BaseTableName) + 1;
                bool renamed = table > 0 && c.BaseColumnName != c.ColumnName;
                t.U8(i + 1); t.U8(table);
                t.U8((table == 0 ? 0x04 : 0) | (c.IsKey == true ? 0x08 : 0) | (renamed ? 0x20 : 0));
                if (renamed) t.BVarChar(c.BaseColumnName);
            }
        });
    }

    // SqlBulkCopy's first question: @@trancount, the columns of the table, their collations.
    void BulkCopyInfo(string table)
    {
        w.U8(0x81); w.U16(1); w.I32(0); w.U16(1); TdsType.Of(0x26, 4).Write(w); w.BVarChar("");
        w.U8(0xD1); TdsType.Of(0x26, 4).WriteValue(w, tx == null ? 0 : 1);
        w.Done(Tds.Done, Tds.More | Tds.Count, Tds.SelectCmd, 1);
        bool was = fmtOnly;
        fmtOnly = true;
        IReadOnlyList<System.Data.Common.DbColumn> schema;
        using (var rd = Command(TSql.Translate("select * from " + table)).ExecuteReader())
        {
            schema = rd.GetColumnSchema();
            Results(rd, Tds.Done);
        }
        fmtOnly = was;
        var types = new[] { TdsType.Of(0x26, 4), TdsType.Of(0xE7, 256), TdsType.Of(0xA5, 5), TdsType.Of(0xE7, 256) };
        string[] names = { "colid", "name", "tds_collation", "collation" };
        w.U8(0x81); w.U16(4);
        for (int i = 0; i < 4; i++) { w.I32(0); w.U16(1); types[i].Write(w); w.BVarChar(names[i]); }
        for (int i = 0; i < schema.Count; i++)
        {
            w.U8(0xD1);
            types[0].WriteValue(w, i + 1); types[1].WriteValue(w, schema[i].ColumnName);
            // Collations come back null for every column, where SQL Server gives the collation of
            // each character column.
            types[2].WriteValue(w, null); types[3].WriteValue(w, null);
        }
        w.Done(Tds.Done, Tds.More | Tds.Count, Tds.SelectCmd, schema.Count);
    }

    // The rows that SqlBulkCopy sends after "insert bulk": their own COLMETADATA, then ROWs.
    void BulkLoad(byte[] data)
    {
        var r = new TdsReader(data);
        long n = 0;
        try
        {
            r.U8();
            var cols = new List<(string Name, TdsType Type)>();
            for (int i = r.U16(); i > 0; i--)
            {
                r.I32(); r.U16();
                var t = TdsType.Read(r);
                if (t.Type is 0x22 or 0x23 or 0x63) for (int parts = r.U8(); parts > 0; parts--) r.UsVarChar();
                cols.Add((r.BVarChar(), t));
            }
            using var cmd = Command(TSql.Translate("insert into " + bulkTable + " (" + string.Join(",", cols.Select(c => "[" + c.Name.Replace("]", "]]") + "]")) +
                ") values (" + string.Join(",", cols.Select((c, i) => "@p" + i)) + ")"));
            while (r.More && r.U8() == 0xD1)
            {
                cmd.Parameters.Clear();
                for (int i = 0; i < cols.Count; i++) cmd.Parameters.AddWithValue("@p" + i, cols[i].Type.ReadValue(r) ?? DBNull.Value);
                n += cmd.ExecuteNonQuery();
            }
            w.Done(Tds.Done, Tds.Count, Tds.OtherCmd, n);
        }
        catch (Exception e)
        {
            Fail(e, Tds.Done);
        }
    }

    void Transaction(byte[] data)
    {
        var r = new TdsReader(data);
        r.SkipAllHeaders();
        int request = r.U16();
        if (request == 5)
        {
            tx = db.BeginTransaction();
            txId++;
            w.EnvChange(8, t => { t.U8(8); t.I64(txId); t.U8(0); });
        }
        else if (request == 7 || request == 8)
        {
            if (request == 7) tx?.Commit(); else tx?.Rollback();
            tx = null;
            w.EnvChange(request == 7 ? 10 : 9, t => { t.U8(0); t.U8(8); t.I64(txId); });
        }
        // Requests other than begin, commit and rollback, such as a savepoint, get a plain DONE
        // and do nothing, unlike SQL Server.
        w.Done(Tds.Done, 0, 0, 0);
    }

    void Fail(Exception e, byte done)
    {
        // MariaDB's error numbers pass through unchanged, so they do not mean what the same
        // numbers mean in SQL Server.
        int number = e is MySqlException me ? me.Number : e is SqlError se ? se.Number : 50000;
        w.Message(true, number, 16, e.Message);
        w.Done(done, Tds.Error, 0, 0);
    }
}
