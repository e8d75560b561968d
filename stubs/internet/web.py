# Stand-in for the web page that DalroZa's internet check opens (https://www.google.com.tr), which
# can't be reached here: an HTTPS server on port 443 of this machine that answers any GET.
import http.server
import ssl
import sys


class Page(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        body = b"<html><body>OK</body></html>"
        self.send_response(200)
        self.send_header("Content-Type", "text/html")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def tls_context(cert, key):
    # Mono's TLS needs TLS 1.0 and the ciphers of @SECLEVEL=0 to be allowed.
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.minimum_version = ssl.TLSVersion.TLSv1
    context.set_ciphers("ALL:@SECLEVEL=0")
    context.load_cert_chain(cert, key)
    return context


if __name__ == "__main__":
    cert, key = sys.argv[1], sys.argv[2]
    server = http.server.ThreadingHTTPServer(("127.0.0.1", 443), Page)
    server.socket = tls_context(cert, key).wrap_socket(server.socket, server_side=True)
    server.serve_forever()
