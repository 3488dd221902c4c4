"""Stand-in for SQL Server: speaks just enough TDS for System.Data.SqlClient to log in and run sp_executesql on SQLite."""
import os, socket, sqlite3, struct, sys, threading

port, file, schema = sys.argv[1:]

def connect():
	db = sqlite3.connect(":memory:", isolation_level=None)
	db.execute("ATTACH ? AS dbo", (file,))
	return db

def params(d):
	i, p = struct.unpack_from("<I", d)[0] + 6, []
	while i < len(d):
		n = d[i] * 2
		name, size = d[i + 1:i + 1 + n].decode("utf-16le"), struct.unpack_from("<H", d, i + n + 3)[0]
		i += n + 10
		if size < 0xFFFF:
			size = struct.unpack_from("<H", d, i)[0]
			v, i = d[i + 2:i + 2 + size], i + 2 + size
		else:
			v, i = b"", i + 8
			while size:
				size = struct.unpack_from("<I", d, i)[0]
				v, i = v + d[i + 4:i + 4 + size], i + 4 + size
		p.append((name[1:], v.decode("utf-16le")))
	return p

def done(status, rows=0):
	return struct.pack("<BHHQ", 0xFD, status, 0, rows)

def serve(s):
	f, db = s.makefile("rb"), connect()
	while True:
		kind, d = None, b""
		while h := f.read(8):
			kind, d = h[0], d + f.read(struct.unpack(">H", h[2:4])[0] - 8)
			if h[1] & 1: break
		if kind == 0x12:
			body = b"\0\0\x0b\0\6\1\0\x11\0\1\xff" + bytes(6) + b"\2"
		elif kind == 0x10:
			body = b"\xe3\x08\0\x07\x05\x09\x04\xd0\x00\x34\0\xad\x12\0\1\x74\0\0\x04\x04" + "stub".encode("utf-16le") + bytes(4) + done(0)
		elif kind == 3:
			p = params(d)
			try:
				body = done(0x10, db.execute(p[0][1], dict(p[2:])).rowcount)
			except sqlite3.Error as e:
				m = str(e).encode("utf-16le")
				error = struct.pack("<IBBH", 1, 1, 16, len(m) // 2) + m + bytes(6)
				body = struct.pack("<BH", 0xAA, len(error)) + error + done(2)
		else:
			return s.close()
		s.sendall(struct.pack(">BBHI", 4, 1, 8 + len(body), 0) + body)

if not os.path.exists(file):
	connect().executescript(open(schema).read())
server = socket.create_server(("127.0.0.1", int(port)))
while True:
	threading.Thread(target=serve, args=(server.accept()[0],)).start()
