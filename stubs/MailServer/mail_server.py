#!/usr/bin/python3
"""Stand-in for the mail server that Forgot_Password sends through, which can't be reached from here.
It speaks SMTP with STARTTLS on 127.0.0.1:587 (Debian's aiosmtpd), offers TLS 1.0 as Mono's SmtpClient
needs, takes any login, and stores each message it receives as a .eml file in the folder it is given.
Usage: mail_server.py CERTIFICATE KEY FOLDER"""
import pathlib
import ssl
import sys
import threading
import time

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult

certificate, key, folder = sys.argv[1:4]


class Store:
    async def handle_DATA(self, server, session, envelope):
        pathlib.Path(folder, "%d.eml" % time.time_ns()).write_bytes(envelope.original_content)
        return "250 Message accepted"


context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.minimum_version = ssl.TLSVersion.TLSv1
context.set_ciphers("DEFAULT@SECLEVEL=0")
context.load_cert_chain(certificate, key)
Controller(Store(), hostname="127.0.0.1", port=587, tls_context=context, require_starttls=True,
           authenticator=lambda server, session, envelope, mechanism, data: AuthResult(success=True)).start()
threading.Event().wait()
