# Stand-in for the web servers BoostMic7 reaches: the IP service (obvirel.example) and the maker's
# ad and upgrade server (jaltafen.com). The program reaches it as its http_proxy, so every host comes here.
# It answers from the files in its own folder and logs each request (host, path, status) to stderr.
# Usage: python3 server.py PORT
import base64, os, sys, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit

ROOT = os.path.dirname(os.path.abspath(__file__))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        path, query = unquote(url.path), parse_qs(url.query)
        if path == "/ip/index.php":
            self.answer(("ip : " + self.client_address[0]).encode())
        elif path == "/upgrader.php":
            program = os.path.join(ROOT, "data", query["directory"][0], query["program"][0] + ".exe")
            if os.path.isfile(program):
                version = time.strftime("%Y%m%d%H%M%S", time.localtime(os.path.getmtime(program)))
                self.answer(base64.b64encode(version.encode()))
            else:
                self.send_error(404)
        elif path == "/image/AD/adforprogram.php":
            folder = os.path.join(ROOT, "image", "AD", "image")
            ads = "".join(name + "," + time.strftime("%Y%m%d", time.localtime(os.path.getmtime(os.path.join(folder, name)))) + "&"
                          for name in sorted(os.listdir(folder)))
            self.answer(ads.encode())
        else:
            self.send_file(os.path.join(ROOT, *path.split("/")))

    def send_file(self, name):
        if not os.path.isfile(name):
            self.send_error(404)
            return
        with open(name, "rb") as f:
            self.answer(f.read())

    def answer(self, body):
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
