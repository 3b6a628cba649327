#!/usr/bin/env python3
"""Stand-in for the TeleHealth cloud gateway (the address in the CloudURL table that ST_TeleHealth posts to).

Receives one reading per POST as XML (<GatewayData> with UserID, MeterSN, Date, Time, Type, Value, ...),
stores each new one as a file in the store folder and answers with a CreateAccResult code as text:
0 stored, 1 not XML / not GatewayData, 2 a field missing, 3 already stored (same meter, date, time, type).

    python3 gateway.py STORE_DIR [--port 8765]      (listens on 127.0.0.1 only)
"""
import argparse, hashlib, os, sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

REQUIRED = ("MeterSN", "Date", "Time", "Type", "Value")


def answer(body, store):
    try:
        root = ET.fromstring(body)
    except ET.ParseError:
        return "1"
    if root.tag != "GatewayData":
        return "1"
    fields = {f: (root.findtext(f) or "").strip() for f in REQUIRED}
    if not all(fields.values()):
        return "2"
    key = hashlib.sha1("|".join(fields[f] for f in REQUIRED[:4]).encode()).hexdigest()
    path = os.path.join(store, key + ".xml")
    if os.path.exists(path):
        return "3"
    with open(path, "wb") as f:
        f.write(body)
    return "0"


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument("store")
    ap.add_argument("--port", type=int, default=8765)
    a = ap.parse_args()
    os.makedirs(a.store, exist_ok=True)

    class Handler(BaseHTTPRequestHandler):
        def do_POST(self):
            body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
            reply = answer(body, a.store).encode()
            self.send_response(200)
            self.send_header("Content-Type", "text/plain")
            self.send_header("Content-Length", str(len(reply)))
            self.end_headers()
            self.wfile.write(reply)

        def log_message(self, fmt, *args):
            sys.stderr.write("gateway: " + fmt % args + "\n")

    ThreadingHTTPServer(("127.0.0.1", a.port), Handler).serve_forever()


if __name__ == "__main__":
    main()
