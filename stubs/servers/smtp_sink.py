"""Stand-in for the mail server (Web.config SMTPClientHost/SMTPPort, system.net mailSettings): an SMTP sink
on 127.0.0.1 that accepts every message (any sender, recipient or login, no TLS) and keeps each one as an
.eml file in the given folder, the envelope in X-Envelope-From/X-Envelope-To lines on top.
Usage: python3 smtp_sink.py PORT FOLDER"""
import asyncio, os, sys, time

PORT, FOLDER = int(sys.argv[1]), sys.argv[2]
count = 0


async def session(reader, writer):
    global count
    say = lambda text: writer.write((text + "\r\n").encode())
    sender, rcpts = "", []
    say("220 127.0.0.1 SMTP sink")
    while line := await reader.readline():
        cmd = line.decode("latin-1").strip()
        verb = cmd[:4].upper()
        if verb == "EHLO":
            say("250-127.0.0.1\r\n250-AUTH PLAIN LOGIN\r\n250 8BITMIME")
        elif verb == "AUTH":  # any login: LOGIN asks user and password, PLAIN the pair, unless given
            parts = cmd.split()
            steps = (len(parts) < 3) + (parts[1].upper() == "LOGIN") if len(parts) > 1 else 0
            for _ in range(steps):
                say("334 "); await writer.drain(); await reader.readline()
            say("235 accepted")
        elif verb == "MAIL":
            sender, rcpts = cmd.split(":", 1)[1].strip(), []
            say("250 OK")
        elif verb == "RCPT":
            rcpts.append(cmd.split(":", 1)[1].strip()); say("250 OK")
        elif verb == "DATA":
            say("354 end with <CRLF>.<CRLF>"); await writer.drain()
            lines = []
            while (data := await reader.readline()) not in (b".\r\n", b".\n", b""):
                lines.append(data[1:] if data.startswith(b".") else data)
            count += 1
            name = os.path.join(FOLDER, "%s-%d-%04d.eml" % (time.strftime("%Y%m%d-%H%M%S"), os.getpid(), count))
            with open(name, "wb") as f:
                f.write(("X-Envelope-From: %s\r\nX-Envelope-To: %s\r\n" % (sender, ", ".join(rcpts))).encode())
                f.write(b"".join(lines))
            say("250 kept"); sender, rcpts = "", []
        elif verb == "QUIT":
            say("221 bye"); await writer.drain(); break
        elif verb in ("HELO", "RSET", "NOOP"):
            say("250 OK")
        else:
            say("502 not implemented")
        await writer.drain()
    writer.close()


async def main():
    os.makedirs(FOLDER, exist_ok=True)
    server = await asyncio.start_server(session, "127.0.0.1", PORT)
    async with server:
        await server.serve_forever()

asyncio.run(main())
