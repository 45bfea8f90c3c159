"""Stand-in for the FTP server of the payroll data export (the FTP configuration's address:
ftp://127.0.0.1:PORT/FOLDER): an FTP server on 127.0.0.1 that takes any login and keeps every uploaded file
(STOR, passive mode) under the given folder, at the path it was sent to. Listing and download are not offered.
Usage: python3 ftp_receiver.py PORT FOLDER"""
import asyncio, os, posixpath, sys

PORT, ROOT = int(sys.argv[1]), os.path.abspath(sys.argv[2])


async def session(reader, writer):
    say = lambda text: writer.write((text + "\r\n").encode())
    cwd, passive = "/", None
    say("220 127.0.0.1 FTP receiver")
    while line := await reader.readline():
        verb, _, arg = line.decode("utf-8", "replace").strip().partition(" ")
        verb = verb.upper()
        if verb == "USER":
            say("331 password please")
        elif verb == "PASS":
            say("230 logged in")
        elif verb == "PWD":
            say('257 "%s"' % cwd)
        elif verb == "CWD":
            cwd = posixpath.normpath(posixpath.join(cwd, arg)); say("250 OK")
        elif verb in ("TYPE", "MODE", "STRU", "OPTS", "NOOP"):
            say("200 OK")
        elif verb == "SYST":
            say("215 UNIX Type: L8")
        elif verb == "PASV":
            got = asyncio.get_running_loop().create_future()
            passive = await asyncio.start_server(lambda r, w: got.done() or got.set_result((r, w)), "127.0.0.1", 0)
            port = passive.sockets[0].getsockname()[1]
            say("227 Entering Passive Mode (127,0,0,1,%d,%d)" % (port >> 8, port & 255))
        elif verb == "STOR" and passive:
            path = os.path.join(ROOT, posixpath.normpath(posixpath.join(cwd, arg)).lstrip("/"))
            os.makedirs(os.path.dirname(path), exist_ok=True)
            say("150 send the data"); await writer.drain()
            data_reader, data_writer = await got
            with open(path, "wb") as f:
                while chunk := await data_reader.read(65536):
                    f.write(chunk)
            data_writer.close(); passive.close(); passive = None
            say("226 kept")
        elif verb == "QUIT":
            say("221 bye"); await writer.drain(); break
        else:
            say("502 not offered")
        await writer.drain()
    writer.close()


async def main():
    os.makedirs(ROOT, exist_ok=True)
    server = await asyncio.start_server(session, "127.0.0.1", PORT)
    async with server:
        await server.serve_forever()

asyncio.run(main())
