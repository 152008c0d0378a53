#!/usr/bin/env python3
"""Stand-in for the update server that ResizerSettings.CheckForUpdates reads.

Serves the files of a folder by their path over HTTP on 127.0.0.1, so that the request for
/files/Resizer/Resizerversion.xml gets FOLDER/files/Resizer/Resizerversion.xml. It also answers a
request line that carries the whole address (GET http://updates.example/files/...), as it comes
when the program names this server as its proxy: http_proxy=http://127.0.0.1:PORT.

Usage: update_server.py FOLDER [PORT]   (port 0, the default, takes a free one; the port in use
is printed on the first line)
"""
import functools
import http.server
import sys
import urllib.parse


class Handler(http.server.SimpleHTTPRequestHandler):
	def translate_path(self, path):
		return super().translate_path(urllib.parse.urlsplit(path).path)


server = http.server.HTTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 0),
	functools.partial(Handler, directory=sys.argv[1]))
print(server.server_address[1], flush=True)
server.serve_forever()
