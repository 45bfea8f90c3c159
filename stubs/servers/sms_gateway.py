"""Stand-in for the SMS gateway (the SMS configuration's service URL: http://127.0.0.1:PORT/sms): an HTTP
server on 127.0.0.1 that takes every GET or POST, keeps it as one JSON line in FOLDER/sms.log (time, method,
path, the query's and the form's fields) and answers 200 "OK".
Usage: python3 sms_gateway.py PORT FOLDER"""
import json, os, sys, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, urlsplit

PORT, FOLDER = int(sys.argv[1]), sys.argv[2]


class Gateway(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8", "replace")
        record = {"time": time.strftime("%Y-%m-%d %H:%M:%S"), "method": self.command, "path": url.path,
                  "fields": dict(parse_qsl(url.query) + parse_qsl(body)), "body": body}
        with open(os.path.join(FOLDER, "sms.log"), "a") as f:
            f.write(json.dumps(record) + "\n")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", "2")
        self.end_headers()
        self.wfile.write(b"OK")

    do_POST = do_GET


os.makedirs(FOLDER, exist_ok=True)
ThreadingHTTPServer(("127.0.0.1", PORT), Gateway).serve_forever()
