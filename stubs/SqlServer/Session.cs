// Stand-in for SQL Server: speaks TDS 7.4 over TCP to SqlClient and hands each call to MariaDB.
// This file: one client connection. TDS messages come in, each becomes a MariaDB call on this
// session's own MariaDB connection, and the answer goes back as TDS tokens.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace FentaTix.Stubs.SqlServer
{
    class Session
    {
        // A parameter as the client sent it.
        class Param
        {
            public string Name;
            public bool Output;
            public TdsType Type;
            public object Value;
        }

        // One argument of a procedure call: bound to the procedure's parameter Name.
        class Arg
        {
            public string Name;
            public string Ref;      // the client parameter that gives the value
            public object Value;
        }

        class ExecStatement
        {
            public string Proc;
            public string ReturnVar;
            public List<Arg> Args = new List<Arg>();
        }

        const byte TokDone = 0xFD, TokDoneProc = 0xFE, TokDoneInProc = 0xFF;
        const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        const int CmdSelect = 0xC1, CmdUpdate = 0xC5;

        static readonly object logLock = new object();
        static readonly Regex ExecRx = new Regex(@"^\s*EXEC\s+(@\w+)\s*=\s*(\S+)(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex ArgRx = new Regex(@"^\s*@(\w+)\s*=\s*(@\w+)(?:\s+OUTPUT)?\s*$", RegexOptions.IgnoreCase);
        static readonly string[] Isolation = { null, "READ UNCOMMITTED", "READ COMMITTED", "REPEATABLE READ", "SERIALIZABLE", "REPEATABLE READ" };
        static readonly Regex NamePartRx = new Regex(@"\[([^\]]*)\]|([^.\s\[\]]+)");

        readonly TcpClient client;
        readonly NetworkStream net;
        readonly string mariaConnectionString;
        readonly int spid;
        MySqlConnection db;
        int packetSize = 4096;
        int nextPacketSize;
        byte packetId;
        bool inTransaction;
        long transactionId;
        bool closing;

        public Session(TcpClient client, string mariaConnectionString, int spid)
        {
            this.client = client;
            this.net = client.GetStream();
            this.mariaConnectionString = mariaConnectionString;
            this.spid = spid;
        }

        public void Run()
        {
            try
            {
                while (!closing)
                {
                    byte type, status;
                    byte[] message = ReadMessage(out type, out status);
                    if (message == null) return;
                    TdsReader r = new TdsReader(message);
                    TdsWriter w = new TdsWriter();
                    // On the reset flag only an open transaction is rolled back; SQL Server's
                    // reset also clears the rest of the session state, such as SET options and
                    // temporary tables.
                    if ((status & 0x08) != 0) ResetConnection(w);
                    switch (type)
                    {
                        case 0x12: PreLogin(w); break;
                        case 0x10: Login(r, w); break;
                        case 0x03: Rpc(r, w); break;
                        case 0x0E: TransactionRequest(r, w); break;
                        case 0x06: Done(w, TokDone, DoneAttention, 0, 0); break;
                        default:
                            // SQL batches land here and get an error, where SQL Server would run
                            // them.
                            Error(w, 50000, "TDS message type " + type + " is not supported by the SQL Server stand-in", 16);
                            Done(w, TokDone, DoneError, 0, 0);
                            break;
                    }
                    Send(w.ToArray());
                    if (nextPacketSize > 0) { packetSize = nextPacketSize; nextPacketSize = 0; }
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
            catch (Exception e) { Log("session ended: " + e); }
            finally
            {
                if (db != null) db.Dispose();
                client.Close();
            }
        }

        // ---- packets ----

        byte[] ReadMessage(out byte type, out byte status)
        {
            MemoryStream ms = new MemoryStream();
            type = 0;
            status = 0;
            while (true)
            {
                byte[] h = ReadExact(8);
                if (h == null) return null;
                type = h[0];
                status |= h[1];
                int length = (h[2] << 8) | h[3];
                byte[] body = ReadExact(length - 8);
                if (body == null) return null;
                ms.Write(body, 0, body.Length);
                if ((h[1] & 0x01) != 0) return ms.ToArray();
            }
        }

        byte[] ReadExact(int n)
        {
            byte[] b = new byte[n];
            int got = 0;
            while (got < n)
            {
                int k = net.Read(b, got, n - got);
                if (k <= 0) return null;
                got += k;
            }
            return b;
        }

        // Sends one message of tabular data (packet type 4), cut into packets of the agreed size.
        void Send(byte[] data)
        {
            int max = packetSize - 8;
            int at = 0;
            do
            {
                int n = Math.Min(max, data.Length - at);
                bool last = at + n == data.Length;
                byte[] p = new byte[n + 8];
                p[0] = 4;
                p[1] = (byte)(last ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8);
                p[3] = (byte)(n + 8);
                p[4] = (byte)(spid >> 8);
                p[5] = (byte)spid;
                p[6] = ++packetId;
                Array.Copy(data, at, p, 8, n);
                net.Write(p, 0, p.Length);
                at += n;
            } while (at < data.Length);
        }

        // ---- login ----

        void PreLogin(TdsWriter w)
        {
            // VERSION, ENCRYPTION (2: not supported), INSTOPT (0: instance fine), MARS (0: off)
            int[] tokens = { 0, 1, 2, 4 };
            // Encryption is answered with 2 (not supported), so no TLS is ever negotiated, unlike
            // SQL Server, which can encrypt the login or the whole connection.
            byte[][] data = { new byte[] { 12, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            int offset = tokens.Length * 5 + 1;
            for (int i = 0; i < tokens.Length; i++)
            {
                w.Byte(tokens[i]);
                w.Byte(offset >> 8);
                w.Byte(offset);
                w.Byte(0);
                w.Byte(data[i].Length);
                offset += data[i].Length;
            }
            w.Byte(0xFF);
            foreach (byte[] d in data) w.Bytes(d);
        }

        void Login(TdsReader r, TdsWriter w)
        {
            // Only the packet size and database name are read from the login message; the login
            // name and password are never checked, unlike SQL Server, which authenticates them,
            // and error 18456 is sent here only when MariaDB refuses the connection.
            r.Pos = 8;
            int size = r.Int();
            r.Pos = 68;
            int dbAt = r.UShort(), dbLength = r.UShort();
            r.Pos = dbAt;
            string database = r.Chars(dbLength);

            MySqlConnectionStringBuilder b = new MySqlConnectionStringBuilder(mariaConnectionString);
            if (database != "") b.Database = database;
            b.AllowUserVariables = true;
            b.Pooling = false;
            b.ConvertZeroDateTime = true;
            b.SslMode = MySqlSslMode.None;
            try
            {
                db = new MySqlConnection(b.ConnectionString);
                db.Open();
            }
            catch (Exception e)
            {
                Log("login failed: " + e.Message);
                Error(w, 18456, "Login failed: MariaDB said: " + e.Message, 14);
                Done(w, TokDone, DoneError, 0, 0);
                closing = true;
                return;
            }
            if (size < 512 || size > 32767) size = 4096;
            EnvChange(w, 1, db.Database, "master");
            w.Byte(0xE3); w.UShort(8); w.Byte(7); w.Byte(5); w.Bytes(TdsType.Collation); w.Byte(0);
            EnvChange(w, 4, size.ToString(CultureInfo.InvariantCulture), "4096");
            string program = "SQL Server stand-in (MariaDB)";
            w.Byte(0xAD);
            w.UShort(1 + 4 + 1 + program.Length * 2 + 4);
            w.Byte(1);                                      // interface: T-SQL
            w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
            w.BVarChar(program);
            w.Bytes(new byte[] { 12, 0, 0x07, 0xD0 });      // server version 12.0.2000
            Done(w, TokDone, 0, 0, 0);
            nextPacketSize = size;
        }

        void ResetConnection(TdsWriter w)
        {
            if (inTransaction)
            {
                try { Sql("ROLLBACK"); } catch (Exception e) { Log("rollback at reset: " + e.Message); }
                inTransaction = false;
            }
            w.Byte(0xE3); w.UShort(3); w.Byte(18); w.Byte(0); w.Byte(0);
        }

        // ---- requests ----

        void Rpc(TdsReader r, TdsWriter w)
        {
            r.SkipAllHeaders();
            while (!r.End && !closing)
            {
                long mark = w.Length;
                bool more = false;
                try
                {
                    string name;
                    int n = r.UShort();
                    if (n == 0xFFFF)
                    {
                        // Any procedure id is taken as sp_executesql; SQL Server maps each id to
                        // its own system procedure.
                        r.UShort();   // a system procedure by id: from SqlClient only ever sp_executesql
                        name = null;
                    }
                    else name = r.Chars(n);
                    r.UShort(); // option flags
                    List<Param> ps = new List<Param>();
                    while (!r.End && r.Peek() != 0x80 && r.Peek() < 0xFE)
                    {
                        Param p = new Param();
                        p.Name = r.BVarChar();
                        p.Output = (r.Byte() & 0x01) != 0;
                        p.Type = TdsType.Read(r);
                        p.Value = p.Type.ReadValue(r);
                        ps.Add(p);
                    }
                    more = !r.End;
                    if (more) r.Byte();
                    CallRpc(name, ps, w);
                    Done(w, TokDoneProc, more ? DoneMore : 0, 0, 0);
                }
                catch (Exception e)
                {
                    w.Truncate(mark);
                    Fail(w, e);
                    Done(w, TokDoneProc, DoneError | (more ? DoneMore : 0), 0, 0);
                    if (!more) return;
                }
            }
        }

        // One RPC: a procedure by name, or sp_executesql (name null). Writes its results, RETURNSTATUS
        // and the RETURNVALUEs of the client's output parameters (DONEPROC is the caller's).
        void CallRpc(string name, List<Param> ps, TdsWriter w)
        {
            List<Param> user = ps;
            ExecStatement exec;
            if (name == null)
            {
                // sp_executesql: the statement, the parameter declarations, then the parameters.
                exec = ParseExec(TdsType.AsText(ps[0].Value));
                user = ps.GetRange(2, ps.Count - 2);
                foreach (Arg a in exec.Args)
                {
                    Param p = Find(user, a.Ref);
                    if (p == null) throw new ArgumentException("Must declare the scalar variable \"" + a.Ref + "\".");
                    a.Value = p.Value;
                }
            }
            else
            {
                exec = new ExecStatement();
                exec.Proc = name;
                foreach (Param p in ps)
                {
                    Arg a = new Arg();
                    a.Name = p.Name;
                    a.Ref = p.Name;
                    a.Value = p.Value;
                    exec.Args.Add(a);
                }
            }
            Dictionary<Param, object> outs = new Dictionary<Param, object>();
            foreach (KeyValuePair<Arg, object> kv in CallProcedure(exec.Proc, exec.Args, w))
            {
                Param p = Find(user, kv.Key.Ref);
                if (p != null && p.Output) outs[p] = kv.Value;
            }
            Param rv = Find(user, exec.ReturnVar);
            // The return variable and RETURNSTATUS are always 0 here; SQL Server sends the
            // procedure's actual RETURN value.
            if (rv != null) outs[rv] = 0;
            w.Byte(0x79); w.Int(0);   // RETURNSTATUS 0
            for (int i = 0; i < ps.Count; i++)
            {
                Param p = ps[i];
                if (!p.Output) continue;
                object v;
                if (!outs.TryGetValue(p, out v)) v = p.Value;
                w.Byte(0xAC);
                w.UShort(i);
                w.BVarChar(p.Name);
                w.Byte(0x01);
                w.Int(0);
                w.UShort(0x0001);
                p.Type.WriteInfo(w);
                p.Type.WriteValue(w, v);
            }
        }

        // CALLs the MariaDB procedure with the arguments bound to its declared parameters by name.
        // Writes its result sets and a rows-affected count; returns the values of
        // the OUT and INOUT parameters by the argument that was bound to them. Arguments whose names
        // differ only in case meet one MariaDB parameter: the first gives its value, all get it back.
        Dictionary<Arg, object> CallProcedure(string proc, List<Arg> args, TdsWriter w)
        {
            proc = BareName(proc);
            List<string> names = new List<string>();
            List<string> modes = new List<string>();
            using (MySqlCommand q = db.CreateCommand())
            {
                q.CommandText = "SELECT PARAMETER_NAME, PARAMETER_MODE FROM information_schema.PARAMETERS " +
                    "WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = 'PROCEDURE' " +
                    "AND ORDINAL_POSITION > 0 ORDER BY ORDINAL_POSITION";
                q.Parameters.AddWithValue("@name", proc);
                using (MySqlDataReader rd = q.ExecuteReader())
                    while (rd.Read()) { names.Add(rd.GetString(0)); modes.Add(rd.GetString(1)); }
            }
            List<Arg>[] bound = new List<Arg>[names.Count];
            foreach (Arg a in args)
            {
                string bare = a.Name.TrimStart('@');
                int i = names.FindIndex(n => n.Equals(bare, StringComparison.OrdinalIgnoreCase));
                // An argument that names no parameter of the procedure is dropped without a word;
                // SQL Server fails the call, saying it is not a parameter of that procedure.
                if (i < 0) continue;
                if (bound[i] == null) bound[i] = new List<Arg>();
                bound[i].Add(a);
            }

            Dictionary<Arg, object> results = new Dictionary<Arg, object>();
            using (MySqlCommand cmd = db.CreateCommand())
            {
                StringBuilder sql = new StringBuilder();
                List<string> call = new List<string>();
                List<int> outputs = new List<int>();
                for (int i = 0; i < names.Count; i++)
                {
                    // A parameter given no argument gets NULL here, while SQL Server uses the
                    // parameter's default or fails the call when it has none.
                    cmd.Parameters.AddWithValue("@_in" + i, (bound[i] == null ? null : bound[i][0].Value) ?? DBNull.Value);
                    if (modes[i] == "IN") { call.Add("@_in" + i); continue; }
                    sql.Append("SET @_out" + i + " = @_in" + i + "; ");
                    call.Add("@_out" + i);
                    outputs.Add(i);
                }
                sql.Append("CALL " + Quote(proc) + "(" + string.Join(", ", call) + ")");
                cmd.CommandText = sql.ToString();
                long affected;
                using (MySqlDataReader rd = cmd.ExecuteReader())
                {
                    WriteResults(rd, w, TokDoneInProc);
                    rd.Close();
                    affected = rd.RecordsAffected;
                }
                if (affected >= 0) Done(w, TokDoneInProc, DoneMore | DoneCount, CmdUpdate, affected);
                if (outputs.Count == 0) return results;

                List<string> vars = outputs.ConvertAll(i => "@_out" + i);
                cmd.Parameters.Clear();
                cmd.CommandText = "SELECT " + string.Join(", ", vars);
                using (MySqlDataReader rd = cmd.ExecuteReader())
                {
                    rd.Read();
                    for (int k = 0; k < outputs.Count; k++)
                        if (bound[outputs[k]] != null)
                            foreach (Arg a in bound[outputs[k]])
                                results[a] = rd.IsDBNull(k) ? null : rd.GetValue(k);
                }
            }
            return results;
        }

        // Every result set: COLMETADATA, ROWs, then a DONE token of the given kind with the row count.
        void WriteResults(MySqlDataReader rd, TdsWriter w, byte doneToken)
        {
            do
            {
                if (rd.FieldCount == 0) continue;
                System.Collections.ObjectModel.ReadOnlyCollection<DbColumn> schema = rd.GetColumnSchema();
                TdsType[] types = new TdsType[rd.FieldCount];
                w.Byte(0x81);
                w.UShort(types.Length);
                for (int i = 0; i < types.Length; i++)
                {
                    types[i] = TdsType.ForColumn(rd.GetFieldType(i), schema[i].ColumnSize, schema[i].NumericScale);
                    w.Int(0);          // user type
                    // Every column is reported nullable whatever its source allows; SQL Server
                    // reports each column's real nullability.
                    w.UShort(0x0001);  // nullable
                    types[i].WriteInfo(w);
                    string name = rd.GetName(i);
                    w.BVarChar(name.Length > 128 ? name.Substring(0, 128) : name);
                }
                long rows = 0;
                while (rd.Read())
                {
                    w.Byte(0xD1);
                    for (int i = 0; i < types.Length; i++)
                        types[i].WriteValue(w, rd.IsDBNull(i) ? null : rd.GetValue(i));
                    rows++;
                }
                Done(w, doneToken, DoneMore | DoneCount, CmdSelect, rows);
            } while (rd.NextResult());
        }

        // Begin (with SqlClient's isolation level), commit and roll back; no names or savepoints.
        void TransactionRequest(TdsReader r, TdsWriter w)
        {
            long mark = w.Length;
            try
            {
                r.SkipAllHeaders();
                int kind = r.UShort();
                switch (kind)
                {
                    case 5:   // TM_BEGIN_XACT (SqlClient's BeginTransaction() asks for read committed)
                        int isolation = r.Byte();
                        // TDS level 5 is snapshot, mapped to REPEATABLE READ here, and level 0 (no
                        // change) leaves MariaDB's current level in place.
                        if (isolation > 0 && isolation < Isolation.Length) Sql("SET TRANSACTION ISOLATION LEVEL " + Isolation[isolation]);
                        Sql("START TRANSACTION");
                        inTransaction = true;
                        transactionId++;
                        TransactionEnvChange(w, 8);
                        break;
                    case 7:   // TM_COMMIT_XACT
                    case 8:   // TM_ROLLBACK_XACT
                        Sql(kind == 7 ? "COMMIT" : "ROLLBACK");
                        inTransaction = false;
                        TransactionEnvChange(w, kind == 7 ? 9 : 10);
                        break;
                    default:
                        // Savepoints, promotion and distributed transactions are refused here,
                        // though SQL Server supports them.
                        throw new NotSupportedException("Transaction request " + kind + " is not supported by the SQL Server stand-in.");
                }
                Done(w, TokDone, 0, 0, 0);
            }
            catch (Exception e)
            {
                w.Truncate(mark);
                Fail(w, e);
                Done(w, TokDone, DoneError, 0, 0);
            }
        }

        // ENVCHANGE begin (8: new descriptor), commit (9) or rollback (10: old descriptor).
        void TransactionEnvChange(TdsWriter w, int type)
        {
            w.Byte(0xE3);
            w.UShort(11);
            w.Byte(type);
            if (type == 8) { w.Byte(8); w.Long(transactionId); w.Byte(0); }
            else { w.Byte(0); w.Byte(8); w.Long(transactionId); }
        }

        // ---- helpers ----

        void Sql(string text)
        {
            using (MySqlCommand cmd = db.CreateCommand())
            {
                cmd.CommandText = text;
                cmd.ExecuteNonQuery();
            }
        }

        // A failed call: an ERROR token with MariaDB's number and message. If the MariaDB
        // connection is gone, the error is fatal (class 20) and this session ends.
        void Fail(TdsWriter w, Exception e)
        {
            MySqlException me = e as MySqlException;
            // Error numbers are MariaDB's, not SQL Server's, so client code that tests
            // SqlException.Number against SQL Server values will not match them.
            int number = me != null && me.Number > 0 ? me.Number : 50000;
            bool fatal = db == null || db.State != ConnectionState.Open;
            Log("error " + number + ": " + e.Message);
            Error(w, number, e.Message, fatal ? 20 : 16);
            if (fatal) closing = true;
        }

        static void Error(TdsWriter w, int number, string message, int severity)
        {
            if (message.Length > 4000) message = message.Substring(0, 4000);
            TdsWriter e = new TdsWriter();
            e.Int(number);
            e.Byte(1);            // state
            e.Byte(severity);
            e.UsVarChar(message);
            // The server name is fixed, the procedure name empty and the line always 1, where SQL
            // Server reports the failing procedure and line.
            e.BVarChar("FentaTix");
            e.BVarChar("");
            e.Int(1);             // line
            byte[] b = e.ToArray();
            w.Byte(0xAA);
            w.UShort(b.Length);
            w.Bytes(b);
        }

        static void Done(TdsWriter w, byte token, int status, int command, long count)
        {
            w.Byte(token);
            w.UShort(status);
            w.UShort(command);
            w.Long(count);
        }

        static void EnvChange(TdsWriter w, int type, string newValue, string oldValue)
        {
            w.Byte(0xE3);
            w.UShort(3 + 2 * newValue.Length + 2 * oldValue.Length);
            w.Byte(type);
            w.BVarChar(newValue);
            w.BVarChar(oldValue);
        }

        // "EXEC @RETURN_VALUE = name @param = @p0, @param = @p1 OUTPUT" as LINQ to SQL writes it.
        static ExecStatement ParseExec(string text)
        {
            Match m = ExecRx.Match(text);
            // Only "EXEC @var = proc ..." text is accepted; any other sp_executesql statement,
            // which SQL Server would run, is refused.
            if (!m.Success) throw new NotSupportedException("The SQL Server stand-in runs only EXEC statements.");
            ExecStatement e = new ExecStatement();
            e.ReturnVar = m.Groups[1].Value;
            e.Proc = m.Groups[2].Value;
            if (m.Groups[3].Value.Trim() == "") return e;
            foreach (string part in m.Groups[3].Value.Split(','))
            {
                Match am = ArgRx.Match(part);
                if (!am.Success) throw new NotSupportedException("The SQL Server stand-in does not understand the argument " + part);
                Arg a = new Arg();
                a.Name = am.Groups[1].Value;
                a.Ref = am.Groups[2].Value;
                e.Args.Add(a);
            }
            return e;
        }

        // "[dbo].[usp_X]", "dbo.usp_X", "[usp_X]" -> "usp_X"
        static string BareName(string name)
        {
            string last = name;
            foreach (Match m in NamePartRx.Matches(name))
                last = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
            return last;
        }

        static string Quote(string name) { return "`" + name.Replace("`", "``") + "`"; }

        static Param Find(List<Param> ps, string name)
        {
            if (name == null) return null;
            string bare = name.TrimStart('@');
            return ps.Find(p => p.Name.TrimStart('@').Equals(bare, StringComparison.OrdinalIgnoreCase));
        }

        void Log(string message)
        {
            lock (logLock) Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " [" + spid + "] " + message);
        }
    }
}
