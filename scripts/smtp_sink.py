#!/usr/bin/env python3
"""Tiny local SMTP sink for the portal's tests.

Accepts every message on 127.0.0.1:<port> (no auth, no TLS) and appends it to a
log file: envelope, decoded headers, decoded text parts and attachment names.
Usage: smtp_sink.py <port> <logfile>
"""
import asyncio
import datetime
import email
import email.header
import email.policy
import sys

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 2525
LOG = sys.argv[2] if len(sys.argv) > 2 else "mail.log"


def decode_header(value):
    try:
        return str(email.header.make_header(email.header.decode_header(value or "")))
    except Exception:
        return value or ""


def render(mail_from, rcpts, data):
    out = ["==== MESSAGE " + datetime.datetime.now().isoformat(),
           "X-Envelope-From: " + mail_from,
           "X-Envelope-To: " + ", ".join(rcpts)]
    try:
        msg = email.message_from_bytes(data, policy=email.policy.compat32)
        for name in ("From", "To", "Cc", "Bcc", "Subject"):
            for v in msg.get_all(name) or []:
                out.append(name + ": " + decode_header(v))
        out.append("")
        for part in msg.walk():
            if part.is_multipart():
                continue
            filename = part.get_filename()
            if filename:
                out.append("[attachment: " + decode_header(filename) + "]")
                continue
            if part.get_content_maintype() != "text":
                out.append("[part: " + part.get_content_type() + "]")
                continue
            payload = part.get_payload(decode=True) or b""
            charset = part.get_content_charset() or "utf-8"
            try:
                out.append(payload.decode(charset, errors="replace"))
            except LookupError:
                out.append(payload.decode("utf-8", errors="replace"))
    except Exception as exc:  # keep the raw text if parsing fails
        out.append("[unparsed: %s]" % exc)
        out.append(data.decode("utf-8", errors="replace"))
    out.append("==== END")
    return "\n".join(out) + "\n"


async def handle(reader, writer):
    async def send(line):
        writer.write((line + "\r\n").encode())
        await writer.drain()

    mail_from, rcpts = "", []
    await send("220 localhost smtp sink")
    try:
        while True:
            raw = await reader.readline()
            if not raw:
                break
            line = raw.decode("utf-8", errors="replace").rstrip("\r\n")
            cmd = line[:4].upper()
            if cmd in ("HELO", "EHLO"):
                await send("250 localhost")
            elif cmd == "MAIL":
                mail_from, rcpts = line.split(":", 1)[1].strip() if ":" in line else "", []
                await send("250 OK")
            elif cmd == "RCPT":
                rcpts.append(line.split(":", 1)[1].strip() if ":" in line else "")
                await send("250 OK")
            elif cmd == "DATA":
                await send("354 End data with <CR><LF>.<CR><LF>")
                lines = []
                while True:
                    d = await reader.readline()
                    if not d or d in (b".\r\n", b".\n"):
                        break
                    if d.startswith(b".."):
                        d = d[1:]
                    lines.append(d)
                with open(LOG, "a", encoding="utf-8") as f:
                    f.write(render(mail_from, rcpts, b"".join(lines)))
                mail_from, rcpts = "", []
                await send("250 OK queued")
            elif cmd == "RSET":
                mail_from, rcpts = "", []
                await send("250 OK")
            elif cmd == "NOOP":
                await send("250 OK")
            elif cmd == "QUIT":
                await send("221 Bye")
                break
            else:
                await send("502 Command not implemented")
    except (ConnectionError, asyncio.IncompleteReadError):
        pass
    finally:
        writer.close()


async def main():
    server = await asyncio.start_server(handle, "127.0.0.1", PORT)
    async with server:
        await server.serve_forever()


if __name__ == "__main__":
    asyncio.run(main())
