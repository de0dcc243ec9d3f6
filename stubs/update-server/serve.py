#!/usr/bin/env python3
"""Stand-in for the program's web site, which can't be had here.

It serves this folder over HTTP on localhost: the version list Software/CrashDraw.json that About >
Check for Updates reads, and the download files it names (placeholders, not programs).

    python3 stubs/update-server/serve.py [port] [folder]

The port is 8080 and the folder this one unless given. The program's WebUrl setting
(src/CrashDraw/App.config) points at http://localhost:8080/.
"""
import functools
import http.server
import os
import sys

port = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
folder = sys.argv[2] if len(sys.argv) > 2 else os.path.dirname(os.path.abspath(__file__))
handler = functools.partial(http.server.SimpleHTTPRequestHandler, directory=folder)
http.server.ThreadingHTTPServer(("localhost", port), handler).serve_forever()
