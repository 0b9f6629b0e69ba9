#!/usr/bin/env python3
"""Stand-in for the SMTP servers that GarvoVik's ALTAVEXEmail.SendMail talks to (smtp.gmail.com
and smtp.mail.yahoo.com, port 587), none of which can be reached here.

It listens on 127.0.0.1:587, offers STARTTLS with a self-signed certificate that it makes for
itself (cert.pem in the output folder: the sender trusts exactly that certificate), accepts any
AUTH LOGIN or AUTH PLAIN login, and writes each message it receives, attachment included, to the
output folder as NNNN.eml.

Usage: python3 stubs/smtp_server.py OUTPUT_FOLDER [PORT]   (map the host names to 127.0.0.1 in /etc/hosts)
"""
import os
import warnings
import socketserver
import ssl
import subprocess
import sys

OUT = sys.argv[1] if len(sys.argv) > 1 else "smtp_mail"
PORT = int(sys.argv[2]) if len(sys.argv) > 2 else 587
os.makedirs(OUT, exist_ok=True)
CERT, KEY = os.path.join(OUT, "cert.pem"), os.path.join(OUT, "key.pem")
if not os.path.exists(CERT):
    subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "365", "-keyout", KEY,
                    "-out", CERT, "-subj", "/CN=smtp.gmail.com",
                    "-addext", "subjectAltName=DNS:smtp.gmail.com,DNS:smtp.mail.yahoo.com"],
                   check=True, capture_output=True)
TLS = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
TLS.load_cert_chain(CERT, KEY)
# Mono's SmtpClient offers TLS 1.0 only.
warnings.filterwarnings("ignore", category=DeprecationWarning)
TLS.minimum_version = ssl.TLSVersion.TLSv1
TLS.set_ciphers("DEFAULT:@SECLEVEL=0")


class Session(socketserver.StreamRequestHandler):
    def reply(self, line):
        self.wfile.write((line + "\r\n").encode("ascii"))
        self.wfile.flush()

    def read(self):
        return self.rfile.readline().decode("utf-8", "replace").rstrip("\r\n")

    def handle(self):
        try:
            self.converse()
        except OSError:
            pass  # the client hung up

    def converse(self):
        secure = False
        self.reply("220 localhost ESMTP stand-in")
        while True:
            line = self.read()
            verb = line.split(" ")[0].upper()
            if verb in ("EHLO", "HELO"):
                self.reply("250-localhost")
                self.reply("250-AUTH LOGIN PLAIN" if secure else "250-STARTTLS")
                self.reply("250 8BITMIME")
            elif verb == "STARTTLS" and not secure:
                self.reply("220 Ready to start TLS")
                self.connection = TLS.wrap_socket(self.connection, server_side=True)
                self.rfile = self.connection.makefile("rb")
                self.wfile = self.connection.makefile("wb")
                secure = True
            elif verb == "AUTH":
                if line.upper().startswith("AUTH LOGIN"):
                    self.reply("334 VXNlcm5hbWU6")
                    self.read()
                    self.reply("334 UGFzc3dvcmQ6")
                    self.read()
                elif len(line.split(" ")) < 3:
                    self.reply("334 ")
                    self.read()
                self.reply("235 Authentication successful")
            elif verb in ("MAIL", "RCPT", "RSET", "NOOP"):
                self.reply("250 OK")
            elif verb == "DATA":
                self.reply("354 End data with <CR><LF>.<CR><LF>")
                lines = []
                while True:
                    data = self.read()
                    if data == ".":
                        break
                    lines.append(data[1:] if data.startswith("..") else data)
                name = os.path.join(OUT, "%04d.eml" % (len([f for f in os.listdir(OUT) if f.endswith(".eml")]) + 1))
                with open(name, "w", encoding="utf-8") as out:
                    out.write("\r\n".join(lines) + "\r\n")
                self.reply("250 OK queued")
            elif verb == "QUIT" or not line:
                self.reply("221 Bye")
                return
            else:
                self.reply("502 Command not implemented")


if __name__ == "__main__":
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer(("127.0.0.1", PORT), Session).serve_forever()
