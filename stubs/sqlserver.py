#!/usr/bin/env python3
"""Stand-in for a SQL Server, for indexing a SQL Server (SqlServerProvider) where none runs.

    sqlserver.py PORT FOLDER USER PASSWORD

It listens on 127.0.0.1:PORT and speaks TDS to System.Data.SqlClient as far as the provider needs:
PRELOGIN (no encryption), LOGIN7 with that user and password (any other login is refused with error
18456), the login's database, SQL batches, and result sets of nvarchar and datetime columns.
Its databases are the subfolders of FOLDER; a database's objects are its files schema.name.sql, the
file's text the definition (its CREATE statement tells procedure, view, function or trigger), the
file's time the modify_date. It answers the provider's two queries, the user databases and the
modules of the connection's database, from those files as they are at that moment.
"""
import datetime
import os
import re
import socketserver
import struct
import sys

PRELOGIN, LOGIN7, SQL_BATCH, REPLY = 0x12, 0x10, 0x01, 0x04
NAME, TEXT, DATE = "name", "text", "date"
CREATE = re.compile(r"\bCREATE\s+(?:OR\s+ALTER\s+)?(PROC|PROCEDURE|VIEW|FUNCTION|TRIGGER)\b", re.I)
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # Latin1_General_CI_AS


def b_varchar(text):
    return bytes([len(text)]) + text.encode("utf-16-le")


def us_varchar(text):
    return struct.pack("<H", len(text)) + text.encode("utf-16-le")


def done(status=0, count=0):
    return struct.pack("<BHHQ", 0xFD, status, 0xC1 if status & 0x10 else 0, count)


def error(number, message, state=1, severity=14):
    body = struct.pack("<iBB", number, state, severity) + us_varchar(message) + b_varchar("LuceneDesktopStub") + b_varchar("") + struct.pack("<i", 1)
    return struct.pack("<BH", 0xAA, len(body)) + body + done(0x02)


def result(columns, rows):
    """COLMETADATA, a ROW for each row and DONE, for columns of (name, kind)."""
    meta = struct.pack("<BH", 0x81, len(columns))
    for name, kind in columns:
        meta += struct.pack("<IH", 0, 0x09)  # user type, flags: nullable
        if kind == DATE:
            meta += bytes([0x6F, 8])
        else:
            meta += bytes([0xE7]) + struct.pack("<H", 256 if kind == NAME else 0xFFFF) + COLLATION
        meta += b_varchar(name)
    data = b""
    for row in rows:
        data += bytes([0xD1])
        for (name, kind), value in zip(columns, row):
            if kind == DATE:
                delta = value - datetime.datetime(1900, 1, 1)
                data += struct.pack("<BiI", 8, delta.days, round((delta.seconds + delta.microseconds / 1e6) * 300))
            elif kind == NAME:
                text = value.encode("utf-16-le")
                data += struct.pack("<H", len(text)) + text
            else:
                text = value.encode("utf-16-le")
                data += struct.pack("<Q", len(text)) + (struct.pack("<I", len(text)) + text if text else b"") + struct.pack("<I", 0)
    return meta + data + done(0x10, len(rows))


class Connection(socketserver.BaseRequestHandler):
    def receive(self):
        """One message: the packets up to the one marked as the last, as (type, payload)."""
        kind, payload = None, b""
        while True:
            header = self.read(8)
            if not header:
                return None, None
            kind, status, length = struct.unpack(">BBH", header[:4])
            payload += self.read(length - 8)
            if status & 0x01:
                return kind, payload

    def read(self, count):
        data = b""
        while len(data) < count:
            chunk = self.request.recv(count - len(data))
            if not chunk:
                return b""
            data += chunk
        return data

    def send(self, payload):
        size, number = 4096 - 8, 1
        for start in range(0, max(len(payload), 1), size):
            chunk = payload[start:start + size]
            last = start + size >= len(payload)
            self.request.sendall(struct.pack(">BBHHBB", REPLY, 1 if last else 0, len(chunk) + 8, 0, number % 256, 0) + chunk)
            number += 1

    def handle(self):
        self.database = "master"
        while True:
            kind, payload = self.receive()
            if kind is None:
                return
            if kind == PRELOGIN:
                options = [(0x00, bytes([15, 0, 0x07, 0xD0, 0, 0])), (0x01, bytes([0x02])), (0x02, b"\0"), (0x04, b"\0")]
                offset, head, body = 5 * len(options) + 1, b"", b""
                for token, value in options:
                    head += struct.pack(">BHH", token, offset + len(body), len(value))
                    body += value
                self.send(head + b"\xff" + body)
            elif kind == LOGIN7:
                if not self.login(payload):
                    return
            elif kind == SQL_BATCH:
                headers = struct.unpack("<I", payload[:4])[0]
                self.send(self.answer(payload[headers:].decode("utf-16-le")))

    def login(self, payload):
        def field(at, password=False):
            offset, count = struct.unpack("<HH", payload[at:at + 4])
            raw = payload[offset:offset + 2 * count]
            if password:
                raw = bytes((((b ^ 0xA5) & 0x0F) << 4) | ((b ^ 0xA5) >> 4) for b in raw)
            return raw.decode("utf-16-le")

        user, password, database = field(40), field(44, True), field(68) or "master"
        if (user, password) != (self.server.user, self.server.password):
            self.send(error(18456, "Login failed for user '%s'." % user))
            return False
        if database.lower() != "master" and database not in self.server.databases():
            self.send(error(4060, 'Cannot open database "%s" requested by the login. The login failed.' % database, severity=11))
            return False
        self.database = database
        change = bytes([1]) + b_varchar(database) + b_varchar("master")
        tokens = struct.pack("<BH", 0xE3, len(change)) + change
        ack = bytes([1]) + bytes([0x74, 0, 0, 4]) + b_varchar("Microsoft SQL Server") + bytes([15, 0, 0x07, 0xD0])
        self.send(tokens + struct.pack("<BH", 0xAD, len(ack)) + ack + done())
        return True

    def answer(self, sql):
        if re.search(r"\bsys\.databases\b", sql, re.I):
            return result([("name", NAME)], [[name] for name in self.server.databases()])
        if re.search(r"\bsys\.sql_modules\b", sql, re.I):
            return result([("schema", NAME), ("name", NAME), ("definition", TEXT), ("modify_date", DATE)], self.server.modules(self.database))
        return error(102, "This stand-in answers only the queries of the SQL Server provider.", severity=15)


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True

    def __init__(self, port, folder, user, password):
        super().__init__(("127.0.0.1", port), Connection)
        self.folder, self.user, self.password = folder, user, password

    def databases(self):
        return sorted(name for name in os.listdir(self.folder) if os.path.isdir(os.path.join(self.folder, name)))

    def modules(self, database):
        rows = []
        folder = os.path.join(self.folder, database)
        for file in sorted(os.listdir(folder)) if os.path.isdir(folder) else []:
            path = os.path.join(folder, file)
            schema, _, name = file[:-4].partition(".")
            if not file.endswith(".sql") or not name:
                continue
            with open(path, encoding="utf-8-sig") as source:
                definition = source.read()
            if CREATE.search(definition):
                rows.append([schema, name, definition, datetime.datetime.fromtimestamp(os.path.getmtime(path))])
        return rows


if __name__ == "__main__":
    port, folder, user, password = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
    with Server(port, folder, user, password) as server:
        print("SQL Server stand-in on 127.0.0.1,%d for %s" % (port, folder), flush=True)
        server.serve_forever()
