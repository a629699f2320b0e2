// Stand-in for SQL Server, which can't be had here: a small server that speaks SQL Server's wire
// protocol (TDS 7.4) on 127.0.0.1 to the real SqlClient and hands each statement on to PostgreSQL.
// It carries only what eInfo sends: pre-login without encryption, login, SQL batches, RPC calls of
// sp_executesql and of stored procedures (PostgreSQL functions), transactions, and a few T-SQL forms
// rewritten for PostgreSQL. Usage: SqlServer <port> <Npgsql connection string> [PostgreSQL bin folder]
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

static class Program
{
	public static string Pg, PgBin;

	static void Main(string[] args)
	{
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		Pg = args[1];
		PgBin = args.Length > 2 ? args[2] : "";
		var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
		listener.Start();
		Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + args[0]);
		while (true)
		{
			var client = listener.AcceptTcpClient();
			new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
		}
	}
}

class Param
{
	public string Name;
	public bool Output, Missing;
	public object Value;
}

class Session
{
	const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
	// Chinese (PRC), code page 936: SqlClient encodes VarChar parameters in the code page announced here.
	static readonly byte[] Collation = { 0x04, 0x08, 0x10, 0x00, 0x00 };
	static readonly Encoding Gbk = Encoding.GetEncoding(936);
	// SQL Server's system procedures that the callers run, in PostgreSQL's terms.
	static readonly Dictionary<string, string> SystemProcs = new(StringComparer.OrdinalIgnoreCase)
	{
		["sp_helpdb"] = "select datname as name from pg_database where not datistemplate order by datname",
	};

	readonly TcpClient client;
	readonly Stream net;
	MemoryStream o = new();
	NpgsqlConnection db;
	NpgsqlTransaction tx;
	const int PacketSize = 4096;

	public Session(TcpClient c) { client = c; net = c.GetStream(); }

	public void Run()
	{
		try
		{
			while (true)
			{
				var m = ReadMessage(out byte type, out byte status);
				if (m == null) break;
				if ((status & 0x08) != 0 && db != null)
				{
					// A pooled connection reused by the client: start over with a clean session.
					tx = null;
					db.Close();
					db.Open();
				}
				try
				{
					switch (type)
					{
						case 0x12: PreLogin(); break;
						case 0x10: Login(m); break;
						case 0x01: Batch(m); break;
						case 0x03: Rpc(m); break;
						case 0x0E: Transaction(m); break;
						case 0x06: Done(0xFD, 0x20, 0); break;
						default: throw new NotSupportedException("TDS message type " + type);
					}
				}
				catch (Exception e)
				{
					o = new MemoryStream();
					Error(e);
					Done(0xFD, 0x02, 0);
				}
				Send();
			}
		}
		catch (IOException) { }
		finally
		{
			db?.Dispose();
			client.Close();
		}
	}

	byte[] ReadMessage(out byte type, out byte status)
	{
		var msg = new MemoryStream();
		type = status = 0;
		for (bool first = true; ; first = false)
		{
			var h = ReadExact(8);
			if (h == null) return null;
			if (first) { type = h[0]; status = h[1]; }
			msg.Write(ReadExact(((h[2] << 8) | h[3]) - 8));
			if ((h[1] & 1) != 0) return msg.ToArray();
		}
	}

	byte[] ReadExact(int n)
	{
		var b = new byte[n];
		for (int got = 0; got < n;)
		{
			int r = net.Read(b, got, n - got);
			if (r == 0) return null;
			got += r;
		}
		return b;
	}

	// Sends what has been written as one tabular-result message, in packets of PacketSize.
	void Send()
	{
		var data = o.ToArray();
		o = new MemoryStream();
		int off = 0;
		byte id = 1;
		do
		{
			int n = Math.Min(PacketSize - 8, data.Length - off);
			bool last = off + n >= data.Length;
			net.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 });
			net.Write(data, off, n);
			off += n;
		} while (off < data.Length);
	}

	void W(byte b) => o.WriteByte(b);
	void W(byte[] b) => o.Write(b);
	void W16(int v) => W(BitConverter.GetBytes((ushort)v));
	void W32(int v) => W(BitConverter.GetBytes(v));
	void W64(long v) => W(BitConverter.GetBytes(v));
	static byte[] BVar(string s) => new[] { (byte)s.Length }.Concat(Encoding.Unicode.GetBytes(s)).ToArray();
	static byte[] BBytes(byte[] b) => new[] { (byte)b.Length }.Concat(b).ToArray();
	static int U16(byte[] m, int p) => m[p] | (m[p + 1] << 8);

	/// <summary>
	/// Pre-login answers that encryption is not supported, so the login travels unencrypted; SQL
	/// Server itself can offer encryption.
	/// </summary>
	void PreLogin()
	{
		// VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off)
		byte[][] options = { new byte[] { 11, 0, 0x0B, 0xB8, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
		int off = options.Length * 5 + 1;
		for (int i = 0; i < options.Length; i++)
		{
			W((byte)i);
			W(new[] { (byte)(off >> 8), (byte)off, (byte)0, (byte)options[i].Length });
			off += options[i].Length;
		}
		W(0xFF);
		foreach (var v in options) W(v);
	}

	void Login(byte[] m)
	{
		string database = Encoding.Unicode.GetString(m, U16(m, 68), U16(m, 70) * 2);
		// No user name or password is checked, and every login succeeds with the PostgreSQL
		// credentials from the command line, unlike SQL Server, which rejects a bad login.
		db = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(Program.Pg) { Database = database == "" ? "postgres" : database }.ConnectionString);
		db.Open();
		EnvChange(1, BVar(database), BVar("master"));
		EnvChange(7, BBytes(Collation), new byte[] { 0 });
		EnvChange(4, BVar(PacketSize.ToString()), BVar(PacketSize.ToString()));
		var prog = Encoding.Unicode.GetBytes("Microsoft SQL Server");
		W(0xAD);
		W16(1 + 4 + 1 + prog.Length + 4);
		W(new byte[] { 1, 0x74, 0, 0, 4, (byte)(prog.Length / 2) });
		W(prog);
		W(new byte[] { 11, 0, 0x0B, 0xB8 });
		Done(0xFD, 0, 0);
	}

	void EnvChange(byte type, byte[] newValue, byte[] oldValue)
	{
		W(0xE3);
		W16(1 + newValue.Length + oldValue.Length);
		W(type);
		W(newValue);
		W(oldValue);
	}

	void Done(byte token, int status, long count)
	{
		W(token);
		W16(status);
		W16(0xC1);
		W64(count);
	}

	void Error(Exception e)
	{
		var text = Encoding.Unicode.GetBytes(e.Message);
		var server = BVar("eInfo");
		W(0xAA);
		W16(4 + 1 + 1 + 2 + text.Length + server.Length + 1 + 4);
		W32(e is PostgresException pe && pe.SqlState == "22P02" ? 245 : 50000);
		W(1);
		W(16);
		W16(text.Length / 2);
		W(text);
		W(server);
		W(0);
		W32(1);
	}

	void Batch(byte[] m)
	{
		int p = BitConverter.ToInt32(m, 0);
		Run(Encoding.Unicode.GetString(m, p, m.Length - p), new List<Param>(), false);
	}

	void Rpc(byte[] m)
	{
		int p = BitConverter.ToInt32(m, 0);
		int nameLength = U16(m, p);
		p += 2;
		string name;
		if (nameLength == 0xFFFF)
		{
			name = U16(m, p) == 10 ? "sp_executesql" : "proc " + U16(m, p);
			p += 2;
		}
		else
		{
			name = Encoding.Unicode.GetString(m, p, nameLength * 2);
			p += nameLength * 2;
		}
		p += 2;
		var ps = new List<Param>();
		while (p < m.Length) ps.Add(ReadParam(m, ref p));

		// The second sp_executesql argument, the parameter declarations, is skipped, so the
		// declared types SQL Server would apply play no part here.
		bool ok;
		var outputs = ps.Where(x => x.Output).ToList();
		if (name == "sp_executesql")
			ok = Run((string)ps[0].Value, ps.Skip(2).ToList(), true);
		else
		{
			// A procedure is a PostgreSQL function; its OUTPUT parameters are the columns of the row it returns.
			var inputs = ps.Where(x => !x.Output).ToList();
			string sql = SystemProcs.TryGetValue(name, out var q) ? q
				: "select * from " + name + "(" + string.Join(",", inputs.Select((x, i) => "$" + (i + 1))) + ")";
			ok = Statement(sql, inputs.Select(x => x.Value).ToList(), 0xFF, 0x01, outputs.Count > 0, out var row);
			if (ok)
			{
				W(0x79);
				W32(0);
				foreach (var x in outputs)
				{
					object v = row != null && row.TryGetValue(x.Name, out var rv) ? rv : null;
					W(0xAC);
					W16(ps.IndexOf(x));
					W(BVar("@" + x.Name));
					W(1);
					W32(0);
					W16(0);
					int kind = Kind(v?.GetType());
					TypeInfo(kind);
					Value(kind, v);
				}
			}
		}
		Done(0xFE, ok ? 0 : 0x02, 0);
	}

	Param ReadParam(byte[] m, ref int p)
	{
		var r = new Param();
		int n = m[p++];
		r.Name = Encoding.Unicode.GetString(m, p, n * 2).TrimStart('@');
		p += n * 2;
		r.Output = (m[p] & 1) != 0;
		r.Missing = (m[p++] & 2) != 0;
		byte t = m[p++];
		switch (t)
		{
			case 0x26: case 0x68: case 0x6D: case 0x6F:
			{
				p++;
				int len = m[p++];
				if (len > 0) r.Value = Fixed(t, m, p, len);
				p += len;
				break;
			}
			case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
			{
				int max = U16(m, p);
				p += 2;
				bool chars = t != 0xA5 && t != 0xAD;
				if (chars) p += 5;
				byte[] b = null;
				if (max == 0xFFFF)
				{
					// PLP: total length (all ones for NULL), then chunks each with its length, then a zero length.
					if (BitConverter.ToUInt64(m, p) != ulong.MaxValue)
					{
						var ms = new MemoryStream();
						p += 8;
						for (int len; (len = BitConverter.ToInt32(m, p)) != 0; p += len) ms.Write(m, p += 4, len);
						b = ms.ToArray();
					}
					p += 4;
				}
				else
				{
					int len = U16(m, p);
					p += 2;
					if (len != 0xFFFF) b = m[p..(p += len)];
				}
				// VarChar values are always decoded as code page 936, and the five collation bytes
				// the client sends are skipped, unlike SQL Server, which decodes by the sent
				// collation.
				r.Value = b == null || !chars ? b : (t == 0xE7 || t == 0xEF ? Encoding.Unicode : Gbk).GetString(b);
				break;
			}
			default:
				// Parameter types other than these integer, bit, float, datetime, binary and
				// character ones are refused here, though SQL Server accepts them.
				throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
		}
		return r;
	}

	static object Fixed(byte t, byte[] m, int p, int len)
	{
		if (t == 0x68) return m[p] != 0 ? 1 : 0;
		if (t == 0x6D) return len == 4 ? BitConverter.ToSingle(m, p) : BitConverter.ToDouble(m, p);
		if (t == 0x6F)
			return len == 4 ? new DateTime(1900, 1, 1).AddDays(U16(m, p)).AddMinutes(U16(m, p + 2))
				: new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(m, p)).AddTicks(BitConverter.ToUInt32(m, p + 4) * 100000L / 3);
		return len == 1 ? m[p] : len == 2 ? BitConverter.ToInt16(m, p) : len == 4 ? BitConverter.ToInt32(m, p) : BitConverter.ToInt64(m, p);
	}

	void Transaction(byte[] m)
	{
		// Only begin, commit and rollback requests are handled, always with descriptor 1; SQL
		// Server also handles savepoints and issues its own descriptors.
		int type = U16(m, BitConverter.ToInt32(m, 0));
		var descriptor = BBytes(BitConverter.GetBytes(1L));
		if (type == 5)
		{
			tx = db.BeginTransaction();
			EnvChange(8, descriptor, new byte[] { 0 });
		}
		else if (type == 7 || type == 8)
		{
			if (type == 7) tx.Commit(); else tx.Rollback();
			tx = null;
			EnvChange((byte)(type + 2), new byte[] { 0 }, descriptor);
		}
		else throw new NotSupportedException("transaction request " + type);
		Done(0xFD, 0, 0);
	}

	// Runs a batch statement by statement; string literals are set aside while the T-SQL is rewritten.
	bool Run(string sql, List<Param> ps, bool inProc)
	{
		var literals = new List<string>();
		string masked = Regex.Replace(sql, "'(?:[^']|'')*'", x => { literals.Add(x.Value); return "\u0001" + (literals.Count - 1) + "\u0002"; });
		string Unmask(string text) => Regex.Replace(text, "\u0001(\\d+)\u0002", x => literals[int.Parse(x.Groups[1].Value)]);
		// Statements are split only at semicolons, so T-SQL statements written one after another
		// without them go to PostgreSQL as one.
		var statements = masked.Split(';').Where(x => x.Trim().Length > 0).ToList();
		bool ok = true;
		for (int i = 0; i < statements.Count && ok; i++)
		{
			var values = new List<object>();
			string st = Rewrite(statements[i].Trim(), ps, values, out string pgTool);
			st = Unmask(st);
			byte token = (byte)(inProc ? 0xFF : 0xFD);
			int more = inProc || i < statements.Count - 1 ? 0x01 : 0;
			if (pgTool != null)
				ok = Tool(pgTool, values.Select(v => Unmask(Convert.ToString(v, CultureInfo.InvariantCulture)).Trim().Trim('\'')).ToArray(), token, more);
			else if (st != "")
				ok = Statement(st, values, token, more, false, out _);
			else
				Done(token, more, 0);
		}
		if (inProc)
		{
			W(0x79);
			W32(0);
		}
		else if (statements.Count == 0) Done(0xFD, 0, 0);
		return ok;
	}

	string Rewrite(string st, List<Param> ps, List<object> values, out string pgTool)
	{
		pgTool = null;
		// A session stays on its own database; backup and restore name theirs.
		if (Regex.IsMatch(st, @"^use\s+\S+$", I)) return "";
		// BACKUP and RESTORE run pg_dump and pg_restore, so the file is a PostgreSQL archive, not
		// a SQL Server backup; only the TO or FROM DISK form is recognised.
		var m = Regex.Match(st, @"^(backup|restore)\s+database\s+(\S+)\s+(?:to|from)\s+disk\s*=\s*(\S+)$", I);
		if (m.Success)
		{
			pgTool = m.Groups[1].Value.ToLower();
			st = m.Groups[2].Value + " " + m.Groups[3].Value;
		}
		else
		{
			if (SystemProcs.TryGetValue(st, out var q)) st = q;
			st = Regex.Replace(st, @"\binsert\s+(?!into\b)", "insert into ", I);
			st = Regex.Replace(st, @"\bcreate\s+table\s+#", "create temp table ", I);
			st = Regex.Replace(st, @"#(?=\w)", "");
			st = Regex.Replace(st, @"\bexec(?:ute)?\s+([\w.]+)\s*(.*)$", "select * from $1($2)", I);
		}
		var names = new List<string>();
		st = Regex.Replace(st, @"@(\w+)", x =>
		{
			string name = x.Groups[1].Value;
			int k = names.FindIndex(n => n.Equals(name, StringComparison.OrdinalIgnoreCase));
			if (k < 0)
			{
				var param = ps.FirstOrDefault(y => y.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
					?? throw new Exception("Must declare the scalar variable \"@" + name + "\".");
				if (param.Missing) throw new Exception("The parameterized query expects the parameter '@" + name + "', which was not supplied.");
				names.Add(name);
				values.Add(param.Value);
				k = names.Count - 1;
			}
			return "$" + (k + 1);
		});
		if (pgTool != null)
		{
			// backup/restore arguments: a parameter's value, a literal, or a bare name
			var args = st.Split(' ').Select(a => a.StartsWith("$") ? values[int.Parse(a[1..]) - 1] : a).ToList();
			values.Clear();
			values.AddRange(args);
		}
		return st;
	}

	// backup: pg_dump of the database into the file; restore: the database replaced from the file.
	bool Tool(string verb, string[] args, byte token, int more)
	{
		var cs = new NpgsqlConnectionStringBuilder(Program.Pg);
		var psi = new ProcessStartInfo(Path.Combine(Program.PgBin, verb == "backup" ? "pg_dump" : "pg_restore")) { RedirectStandardError = true };
		foreach (var a in new[] { "-h", cs.Host, "-p", cs.Port.ToString(), "-U", cs.Username }) psi.ArgumentList.Add(a);
		foreach (var a in verb == "backup" ? new[] { "-Fc", "-f", args[1], "-d", args[0] } : new[] { "--clean", "--if-exists", "--single-transaction", "-d", args[0], args[1] })
			psi.ArgumentList.Add(a);
		using var p = Process.Start(psi);
		string err = p.StandardError.ReadToEnd();
		p.WaitForExit();
		if (p.ExitCode != 0)
		{
			Error(new Exception(verb.ToUpper() + " DATABASE is terminating abnormally. " + err.Trim()));
			Done(token, 0x02, 0);
			return false;
		}
		Done(token, more, 0);
		return true;
	}

	// Runs one PostgreSQL statement; parameter values go untyped, so PostgreSQL converts them as SQL Server would.
	bool Statement(string sql, List<object> values, byte token, int more, bool capture, out Dictionary<string, object> firstRow)
	{
		firstRow = null;
		long count = 0;
		try
		{
			using var cmd = new NpgsqlCommand(sql, db, tx);
			foreach (var v in values)
				cmd.Parameters.Add(v is byte[] b ? new NpgsqlParameter { NpgsqlDbType = NpgsqlDbType.Bytea, Value = b }
					: new NpgsqlParameter { NpgsqlDbType = NpgsqlDbType.Unknown, Value = v == null ? DBNull.Value : Text(v) });
			using var r = cmd.ExecuteReader();
			if (r.FieldCount > 0)
			{
				// Column types not listed in Kind, such as decimal, are sent as nvarchar(max)
				// text, and every column is flagged nullable, whereas SQL Server reports each
				// column's real type and nullability.
				var kinds = Enumerable.Range(0, r.FieldCount).Select(i => Kind(r.GetFieldType(i))).ToArray();
				if (!capture)
				{
					W(0x81);
					W16(r.FieldCount);
					for (int i = 0; i < r.FieldCount; i++)
					{
						W32(0);
						W16(0x01);
						TypeInfo(kinds[i]);
						W(BVar(r.GetName(i)));
					}
				}
				while (r.Read())
				{
					if (capture)
					{
						firstRow = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
						for (int i = 0; i < r.FieldCount; i++) firstRow[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
						continue;
					}
					W(0xD1);
					for (int i = 0; i < r.FieldCount; i++) Value(kinds[i], r.IsDBNull(i) ? null : r.GetValue(i));
					count++;
				}
			}
			else count = r.RecordsAffected;
		}
		catch (Exception e) when (e is NpgsqlException || e is InvalidOperationException)
		{
			Error(e);
			Done(token, 0x02, 0);
			return false;
		}
		Done(token, more | 0x10, count);
		return true;
	}

	static string Text(object v) => v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss.fff") : Convert.ToString(v, CultureInfo.InvariantCulture);

	// Column kinds: 4 int, 8 bigint, 1 bit, 6 float, 7 datetime, 9 varbinary(max), 0 nvarchar(max)
	static int Kind(Type t) => t == typeof(int) || t == typeof(short) || t == typeof(byte) ? 4 : t == typeof(long) ? 8
		: t == typeof(bool) ? 1 : t == typeof(double) || t == typeof(float) ? 6 : t == typeof(DateTime) ? 7 : t == typeof(byte[]) ? 9 : 0;

	void TypeInfo(int kind)
	{
		switch (kind)
		{
			case 4: case 8: W(0x26); W((byte)kind); break;
			case 1: W(0x68); W(1); break;
			case 6: W(0x6D); W(8); break;
			case 7: W(0x6F); W(8); break;
			case 9: W(0xA5); W16(0xFFFF); break;
			default: W(0xE7); W16(0xFFFF); W(Collation); break;
		}
	}

	void Value(int kind, object v)
	{
		if (v == null)
		{
			if (kind == 9 || kind == 0) W64(-1); else W(0);
			return;
		}
		switch (kind)
		{
			case 4: W(4); W32(Convert.ToInt32(v)); break;
			case 8: W(8); W64(Convert.ToInt64(v)); break;
			case 1: W(1); W((byte)((bool)v ? 1 : 0)); break;
			case 6: W(8); W64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v))); break;
			case 7:
				var d = (DateTime)v;
				W(8);
				W32((d.Date - new DateTime(1900, 1, 1)).Days);
				W32((int)(d.TimeOfDay.Ticks * 3 / 100000));
				break;
			default:
				var b = kind == 9 ? (byte[])v : Encoding.Unicode.GetBytes(Text(v));
				W64(b.Length);
				if (b.Length > 0)
				{
					W32(b.Length);
					W(b);
				}
				W32(0);
				break;
		}
	}
}
