"""Stand-in for the online licence server (Web.config OLServices.OL_Services, called through
stubs/servers/OLServices.cs): an HTTP server on 127.0.0.1 that refuses every request. POST /InsertRequest
answers an empty request table (no request ID: "unable to send the licence request"), any other call a
data set without tables (no licence: "not yet processed"). Requests are logged to standard error.
Usage: python3 licence_server.py PORT"""
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

PORT = int(sys.argv[1])
REQUEST_TABLE = b"""<NewDataSet><xs:schema id="NewDataSet" xmlns:xs="http://www.w3.org/2001/XMLSchema"
 xmlns:msdata="urn:schemas-microsoft-com:xml-msdata"><xs:element name="NewDataSet" msdata:IsDataSet="true">
<xs:complexType><xs:choice minOccurs="0" maxOccurs="unbounded"><xs:element name="Table"><xs:complexType>
<xs:sequence><xs:element name="RequestID" type="xs:long" minOccurs="0"/>
<xs:element name="ToMailID" type="xs:string" minOccurs="0"/><xs:element name="CCMailID" type="xs:string"
 minOccurs="0"/></xs:sequence></xs:complexType></xs:element></xs:choice></xs:complexType></xs:element>
</xs:schema></NewDataSet>"""


class Refuse(BaseHTTPRequestHandler):
    def do_POST(self):
        self.rfile.read(int(self.headers.get("Content-Length") or 0))
        body = REQUEST_TABLE if self.path.rstrip("/").endswith("/InsertRequest") else b"<NewDataSet />"
        self.send_response(200)
        self.send_header("Content-Type", "text/xml")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer(("127.0.0.1", PORT), Refuse).serve_forever()
