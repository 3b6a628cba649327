#!/usr/bin/env python3
"""Stand-in for the update web server: packs the given program files into the update packages,
writes update.xml with their real CRC32s into SITE/COMPANY/, and with --serve PORT serves SITE on 127.0.0.1.
  pack.py SITE [--company TeldaLor] [--main-version V] [--main FILE ...] [--updater-version V] [--updater FILE ...] [--serve PORT]
Point the programs' UpdateBaseUrl setting at http://127.0.0.1:PORT/ ."""
import argparse, functools, http.server, os, zipfile, zlib

def pack(zip_path, files):
    with zipfile.ZipFile(zip_path, 'w', zipfile.ZIP_DEFLATED) as z:
        for f in files:
            z.write(f, os.path.basename(f))
    with open(zip_path, 'rb') as f:
        return '%08X' % (zlib.crc32(f.read()) & 0xFFFFFFFF)

a = argparse.ArgumentParser()
a.add_argument('site')
a.add_argument('--company', default='TeldaLor')
a.add_argument('--main-version', default='1.0.0.0')
a.add_argument('--main', nargs='*', default=[])
a.add_argument('--updater-version', default='1.0.0.0')
a.add_argument('--updater', nargs='*', default=[])
a.add_argument('--serve', type=int)
args = a.parse_args()
folder = os.path.join(args.site, args.company)
os.makedirs(folder, exist_ok=True)
main_crc = pack(os.path.join(folder, 'SolleNor.zip'), args.main)
upd_crc = pack(os.path.join(folder, 'SolleNor_Update.zip'), args.updater)
with open(os.path.join(folder, 'update.xml'), 'w') as f:
    f.write('<SolleNor><Update><LatestVersion>%s</LatestVersion><Files>SolleNor.zip</Files><CRC32>%s</CRC32></Update>'
            '<SolleNorUpdate><LatestVersion>%s</LatestVersion><CRC32>%s</CRC32></SolleNorUpdate></SolleNor>\n'
            % (args.main_version, main_crc, args.updater_version, upd_crc))
if args.serve:
    handler = functools.partial(http.server.SimpleHTTPRequestHandler, directory=args.site)
    http.server.ThreadingHTTPServer(('127.0.0.1', args.serve), handler).serve_forever()
