#!/usr/bin/env python3
"""Stand-in for the SMS gateway that Models/SMS.cs posts to (Web.config's SmsGatewayUrl points here).

It listens on 127.0.0.1, takes the posted form (UserName, Password, SenderName, Message, Mobiles),
appends one line a message to a text file ("<time> to <numbers> from <sender>: <message>") where a
user can read it, and answers with how many numbers it recorded.
    python3 sms_gateway.py PORT FILE
"""
import sys, time
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qsl


class Gateway(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8", "replace")
        form = {k.strip(): v.strip() for k, v in parse_qsl(body, keep_blank_values=True)}
        numbers = [n.strip() for n in form.get("Mobiles", "").split(",") if n.strip()]
        if numbers:
            with open(sys.argv[2], "a", encoding="utf-8") as out:
                out.write("%s to %s from %s: %s\n" % (time.strftime("%Y-%m-%d %H:%M:%S"), ",".join(numbers),
                                                      form.get("SenderName", ""), form.get("Message", "").replace("\n", " ")))
        answer = str(len(numbers)).encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(answer)))
        self.end_headers()
        self.wfile.write(answer)

    def log_message(self, *args):
        pass


HTTPServer(("127.0.0.1", int(sys.argv[1])), Gateway).serve_forever()
