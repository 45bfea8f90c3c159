"""Stand-in for the directory (LDAP) sign-in of the settings page and its check (Web.config LDAPDomainName,
typed as the domain name: 127.0.0.1:PORT): an LDAP server on 127.0.0.1 that knows no user. Every bind is
refused (invalidCredentials), every search finds nothing, anything else is unwillingToPerform.
Usage: python3 ldap_server.py PORT"""
import asyncio, sys

PORT = int(sys.argv[1])
ANSWER = {0: 1, 3: 5, 6: 7, 8: 9, 10: 11, 12: 13, 14: 15, 23: 24}  # request -> response [APPLICATION n]


def tlv(tag, body):
    n = len(body)
    size = bytes([n]) if n < 128 else bytes([0x82, n >> 8, n & 255])
    return bytes([tag]) + size + body


async def read_tlv(reader):
    tag, size = await reader.readexactly(2)
    if size & 0x80:
        size = int.from_bytes(await reader.readexactly(size & 0x7F), "big")
    return tag, await reader.readexactly(size)


async def session(reader, writer):
    try:
        while True:
            _, message = await read_tlv(reader)
            msgid = message[2:2 + message[1]]            # INTEGER messageID (short form)
            op = message[2 + message[1]] & 0x1F         # [APPLICATION op]
            if op == 2:                                 # unbind
                break
            if op not in ANSWER:                        # abandon: no answer
                continue
            code, text = {0: (49, b"no such user"), 3: (0, b"")}.get(op, (53, b"not supported"))
            result = tlv(0x0A, bytes([code])) + tlv(0x04, b"") + tlv(0x04, text)
            writer.write(tlv(0x30, tlv(0x02, msgid) + tlv(0x60 + ANSWER[op], result)))
            await writer.drain()
    except (asyncio.IncompleteReadError, ConnectionError):
        pass
    writer.close()


async def main():
    server = await asyncio.start_server(session, "127.0.0.1", PORT)
    async with server:
        await server.serve_forever()

asyncio.run(main())
