#!/usr/bin/env python3
"""Stand-in for the product site's mailing list (maillist.asp), which can't be had here.

Usage: maillist.py PORT FILE
Serves HTTP on the loopback PORT. The program reaches it as its HTTP proxy (the standard
http_proxy setting), so the request line names the product site's maillist.asp. A POST for it
appends the posted email address to FILE and answers with a thank-you; an empty address is
answered with "Error: ...".
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit


class MailList(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        if not urlsplit(self.path).path.endswith("/maillist.asp"):
            self.send_error(404)
            return
        email = parse_qs(body).get("email", [""])[0].strip()
        if email:
            with open(sys.argv[2], "a") as f:
                f.write(email + "\n")
            answer = "Thank you: " + email + " was added to the mailing list."
        else:
            answer = "Error: no email address was given."
        data = answer.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


HTTPServer(("127.0.0.1", int(sys.argv[1])), MailList).serve_forever()
