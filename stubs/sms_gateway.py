#!/usr/bin/env python3
"""Stand-in for the SMS gateway that CALMEZO's SMSSendingUI posts to (its setting SmsGatewayUrl).

It listens on 127.0.0.1, takes each send request (form fields account, to and text), appends it
to a file as one JSON line and answers with a message id.

Usage: python3 stubs/sms_gateway.py [PORT [FILE]]   (defaults: 8089, sms_sent.jsonl)
"""
import json
import os
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8089
FILE = sys.argv[2] if len(sys.argv) > 2 else "sms_sent.jsonl"


class Gateway(BaseHTTPRequestHandler):
    def do_POST(self):
        fields = parse_qs(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8"))
        sms = {name: values[0] for name, values in fields.items()}
        sent = sum(1 for _ in open(FILE, encoding="utf-8")) if os.path.exists(FILE) else 0
        sms["id"] = "MSG%06d" % (sent + 1)
        with open(FILE, "a", encoding="utf-8") as out:
            out.write(json.dumps(sms) + "\n")
        answer = sms["id"].encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(answer)))
        self.end_headers()
        self.wfile.write(answer)


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", PORT), Gateway).serve_forever()
