"""Stand-in for an SRU 1.1 catalogue server: answers searchRetrieve from the XML files in RECORDS_FOLDER/<recordSchema>/."""
import glob, re, sys, xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlparse

class Sru(BaseHTTPRequestHandler):
	def do_GET(self):
		q = {k: v[0] for k, v in parse_qs(urlparse(self.path).query).items()}
		schema, term = q["recordSchema"], re.sub(r"\\(.)", r"\1", q["query"].split("=", 1)[1].strip('"'))
		found = [f for f in sorted(glob.glob(f"{sys.argv[2]}/{schema}/*.xml")) if any(e.text == term for e in ET.parse(f).iter())][:int(q["maximumRecords"])]
		records = "".join(f"<record><recordSchema>{schema}</recordSchema><recordPacking>xml</recordPacking><recordData>{open(f).read()}</recordData><recordPosition>{i}</recordPosition></record>" for i, f in enumerate(found, 1))
		body = f'<searchRetrieveResponse xmlns="http://www.loc.gov/zing/srw/"><version>1.1</version><numberOfRecords>{len(found)}</numberOfRecords>{records and f"<records>{records}</records>"}</searchRetrieveResponse>'
		self.send_response(200)
		self.send_header("Content-Type", "text/xml")
		self.end_headers()
		self.wfile.write(body.encode())

HTTPServer(("127.0.0.1", int(sys.argv[1])), Sru).serve_forever()
