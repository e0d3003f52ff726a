#!/usr/bin/env python3
"""Stand-in for the WExClipper web clipboard service and for the update server.

The real service and update server are outside programs that can't be had here. This one keeps the
last upload of each web clipboard name in memory and speaks the protocol of WebConnector:
  POST <base>post     form fields wcn, pw, username, client, hash and one field a part
                      (zip, fpl, png, html, rtf, txt, more: Base64) -> "ok" | "warning <text>" | "error <text>"
  GET  <base>get?wcn=&pw=&more=0|1, GET <base>preview?wcn=&pw=
                      -> "nodata" | "error <text>" | lines "username:", "timestamp:", "<part>:<Base64>"
  GET  .../vinfo.txt  -> stubs/vinfo.txt, standing in for https://update.example/vinfo.txt
It answers plain paths and, as an HTTP proxy (http_proxy=http://127.0.0.1:<port>), absolute URIs and the
tunnels (CONNECT) that the program's https addresses take. It ends their TLS with a self-signed certificate
for those two hosts, made with openssl at --cert if not there yet; `cert-sync --user <cert>` makes Mono trust it.
"""
import argparse
import base64
import os
import re
import ssl
import subprocess
import tempfile
import threading
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

PARTS = ["zip", "fpl", "png", "html", "rtf", "txt", "more"]
NAME = re.compile(r"^[-_a-zA-Z0-9]{3,30}$")
VINFO = os.path.join(os.path.dirname(os.path.abspath(__file__)), "vinfo.txt")

clipboards = {}
lock = threading.Lock()
max_part_bytes = 5 * 1024 * 1024


def check(fields):
    """Returns (name, stored upload or None, error text or None) for a request's fields."""
    name, token = fields.get("wcn", ""), fields.get("pw", "")
    if not NAME.match(name):
        return name, None, "invalid web clipboard name"
    stored = clipboards.get(name)
    if stored and stored["pw"] and stored["pw"] != token:
        return name, None, "wrong password"
    return name, stored, None


def post(fields):
    with lock:
        name, _, error = check(fields)
        if error:
            return "error " + error
        parts, dropped = {}, []
        for part in PARTS:
            if part in fields:
                if len(base64.b64decode(fields[part])) > max_part_bytes:
                    dropped.append(part)
                else:
                    parts[part] = fields[part]
        if dropped and not parts:
            return "warning nodata too much data, nothing kept: " + ",".join(dropped)
        clipboards[name] = {"pw": fields.get("pw", ""), "username": fields.get("username", ""),
                            "client": fields.get("client", ""), "hash": fields.get("hash", ""),
                            "timestamp": time.strftime("%Y-%m-%d %H:%M:%S"), "parts": parts}
        return "warning too much data, dropped: " + ",".join(dropped) if dropped else "ok"


def get(fields, wanted):
    with lock:
        _, stored, error = check(fields)
        if error:
            return "error " + error
        if not stored or not stored["parts"]:
            return "nodata"
        lines = ["username:" + stored["username"], "timestamp:" + stored["timestamp"]]
        lines += [p + ":" + stored["parts"][p] for p in wanted if p in stored["parts"]]
        return "\n".join(lines)


def tls_context(cert):
    if not os.path.exists(cert):
        subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "3650", "-keyout", cert + ".key",
                        "-out", cert, "-subj", "/CN=WExClipper stand-in",
                        "-addext", "subjectAltName=DNS:wexclipper.clipboard-service.example,DNS:update.example"],
                       check=True, capture_output=True)
    context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
    context.load_cert_chain(cert, cert + ".key")
    return context


class Handler(BaseHTTPRequestHandler):
    def do_CONNECT(self):
        self.send_response(200)
        self.end_headers()
        self.wfile.flush()
        Handler(self.server.tls.wrap_socket(self.connection, server_side=True), self.client_address, self.server)
        self.close_connection = True

    def answer(self, text, status=200):
        body = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urlsplit(self.path)
        fields = {k: v[0] for k, v in parse_qs(url.query).items()}
        if url.path.endswith("/vinfo.txt"):
            with open(VINFO, encoding="utf-8") as f:
                self.answer(f.read())
        elif url.path.endswith("/get"):
            wanted = PARTS if fields.get("more") == "1" else PARTS[:-1]
            self.answer(get(fields, wanted))
        elif url.path.endswith("/preview"):
            self.answer(get(fields, ["fpl", "png", "html", "rtf", "txt"]))
        else:
            self.answer("error unknown request", 404)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        if urlsplit(self.path).path.endswith("/post"):
            self.answer(post({k: v[0] for k, v in parse_qs(body).items()}))
        else:
            self.answer("error unknown request", 404)


if __name__ == "__main__":
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=8080)
    parser.add_argument("--max-part-bytes", type=int, default=max_part_bytes)
    parser.add_argument("--cert", default=os.path.join(tempfile.gettempdir(), "wexclipper-standin.pem"))
    args = parser.parse_args()
    max_part_bytes = args.max_part_bytes
    tls = tls_context(args.cert)
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.tls = tls
    server.serve_forever()
