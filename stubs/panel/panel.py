#!/usr/bin/env python3
"""A stand-in for the LCD panel, for running the editor on Linux.

It opens a pty in raw mode and links its slave into the device folder ($LCDHID_DIR, default
/tmp/lcdhid) as hid#vid_04cc&pid_0802#panel, where the Windows DLL stand-in (stubs/win32)
finds it. It reads the editor's 65-byte output reports (report id 0 + 64 frame bytes),
reassembles each frame, checks it and answers it with one reply frame, split into 65-byte
input reports, each written with one write. What the editor uploads (locations and sizes,
images, enable flags, commands, clock data, password) is kept in a JSON file, rewritten after
every change, so it can be read back by the editor and checked by tests. Like the panel, it
refuses a button or clock part over an enabled button, and a button over the clock.

  panel.py [--dir DIR] [--state FILE] [--vid 04CC] [--pid 0802] [--delay MS] [-v]
  panel.py --dump [--png OUTDIR] [--state FILE]   print what the state holds, write its images
"""
import argparse
import base64
import json
import os
import signal
import struct
import sys
import time
import tty
import zlib

ZITOU = b"\x56\xab"
ZIWEI = 0xCF
REPORT = 65


def log(text):
    print("panel: " + text, file=sys.stderr, flush=True)


def new_state():
    """Returns the state of a panel fresh from the factory: a 272x480 screen, nothing uploaded."""
    return {"cur": 0,
            "slots": {"0": slot(0, 0, 272, 480)},
            "buttons": {},
            "clock": {},
            "password": {"flag": 0, "digits": [0, 0, 0, 0, 0, 0]}}


def slot(x=0, y=0, w=0, h=0):
    return {"x": x, "y": y, "w": w, "h": h, "quantity": 0, "baglen": 1024, "image": bytearray()}


def load_state(path):
    if not os.path.exists(path):
        return new_state()
    with open(path) as f:
        state = json.load(f)
    for s in state["slots"].values():
        s["image"] = bytearray(base64.b64decode(s["image"]))
    for c in state["clock"].values():
        c["data"] = bytearray(base64.b64decode(c["data"]))
    return state


def save_state(state, path):
    """Writes the state as JSON; images and clock data as base64 of their RGB565 bytes."""
    out = dict(state)
    out["slots"] = {k: dict(s, image=base64.b64encode(s["image"]).decode()) for k, s in state["slots"].items()}
    out["clock"] = {k: dict(c, data=base64.b64encode(c["data"]).decode()) for k, c in state["clock"].items()}
    tmp = os.path.join(os.path.dirname(path), "." + os.path.basename(path) + ".tmp")
    with open(tmp, "w") as f:
        json.dump(out, f, indent=1)
    os.replace(tmp, path)


def u32(b):
    return struct.unpack(">I", bytes(b[:4]))[0]


class Panel:
    """Answers the editor's commands and keeps the panel's state."""

    def __init__(self, state):
        self.state = state
        self.changed = False

    def slot(self, n=None):
        key = str(self.state["cur"] if n is None else n)
        return self.state["slots"].setdefault(key, slot())

    def button(self, n):
        return self.state["buttons"].setdefault(str(n & ~1), {"enabled": 2, "command": "00" * 15})

    def in_the_way(self, x, y, w, h, own=None):
        """Returns the edit number of an enabled button pair (not own) whose rectangle shares area
        with this one; rectangles that only touch do not."""
        for k, b in self.state["buttons"].items():
            s = self.state["slots"].get(k)
            if b["enabled"] == 1 and int(k) != own and s and overlap((x, y, w, h), s):
                return int(k)
        return None

    def handle(self, cmd, p):
        """Returns the reply payload for request cmd with payload p."""
        st = self.state
        if cmd == 0x00:                                   # getstate
            return b"\x01"
        if cmd == 0x02:                                   # seteditnum
            n = p[0]
            if n != 0 and not 2 <= n <= 83 and not 128 <= n <= 130:
                return b"\x02"
            st["cur"] = n
            self.changed = True
            return b"\x01"
        if cmd == 0x04:                                   # setlocationandsize
            x, y, w, h = struct.unpack(">iiii", bytes(p[:16]))
            if w <= 0 or h <= 0:
                return b"\x03\x00"
            screen = self.slot(0)
            if st["cur"] != 0 and (x < 0 or y < 0 or x + w > screen["w"] or y + h > screen["h"]):
                return b"\x02\x00"
            own = st["cur"] & ~1
            if 2 <= own <= 83:                            # a button: enabled buttons, then the clock
                hit = self.in_the_way(x, y, w, h, own)
                if hit is None and "60" in st["clock"] and overlap((x, y, w, h), st["clock"]["60"]):
                    hit = 0x83
                if hit is not None:
                    return bytes([4, hit])
            s = self.slot()
            s.update(x=x, y=y, w=w, h=h)
            self.changed = True
            return b"\x01\x00"
        if cmd == 0x06:                                   # getlocationandsize
            s = self.slot()
            return struct.pack(">iiii", s["x"], s["y"], s["w"], s["h"])
        if cmd == 0x08:                                   # setimagequantity
            q = u32(p)
            s = self.slot()
            if q > s["w"] * s["h"] * 2:
                return b"\x02"
            if q < s["w"] * s["h"] * 2:
                return b"\x03"
            s["quantity"] = q
            s["image"] = bytearray(q)
            self.changed = True
            return b"\x01"
        if cmd == 0x0A:                                   # getimagequantity
            return struct.pack(">I", self.slot()["quantity"])
        if cmd == 0x0C:                                   # setimagebagquantity
            v = u32(p)
            if v % 2:
                return b"\x03"
            if v == 0 or v > 4096:
                return b"\x02"
            self.slot()["baglen"] = v
            self.changed = True
            return b"\x01"
        if cmd == 0x0E:                                   # getimagebagquantity
            return struct.pack(">I", self.slot()["baglen"])
        if cmd == 0x10:                                   # setmagedata: [seq, data]
            s = self.slot()
            at = (p[0] * 256 + p[1]) * s["baglen"]
            data = p[2:]
            if at + len(data) > s["quantity"]:
                return bytes(p[:2]) + b"\x03"
            s["image"][at:at + len(data)] = data
            self.changed = True
            return bytes(p[:2]) + b"\x01"
        if cmd == 0x12:                                   # getimagedata: [seq]
            s = self.slot()
            at = (p[0] * 256 + p[1]) * s["baglen"]
            return bytes(p[:2]) + bytes(s["image"][at:min(at + s["baglen"], s["quantity"])])
        if cmd == 0x14:                                   # setsenddata: [n, 15-byte command]
            self.button(p[0])["command"] = bytes(p[1:16]).hex()
            self.changed = True
            return bytes([p[0], 1])
        if cmd == 0x16:                                   # getsenddata: [n]
            return bytes([p[0]]) + bytes.fromhex(self.button(p[0])["command"])
        if cmd == 0x18:                                   # setbuttonenable: [n, 1|2]
            self.button(p[0])["enabled"] = p[1]
            self.changed = True
            return bytes([p[0], p[1]])
        if cmd == 0x1A:                                   # getbuttonenable: [n]
            return bytes([p[0], 1 if self.button(p[0])["enabled"] == 1 else 2])
        if cmd == 0x1E:                                   # settimeshow: [code, ...]
            code = p[0]
            if code % 4 == 0 and len(p) == 19:            # setup of one clock member
                x, y, w, h, total, frame, bag = struct.unpack(">HHHHIIH", bytes(p[1:19]))
                hit = self.in_the_way(x, y, w, h)
                if hit is not None:
                    return bytes([code + 1, 4, hit])
                st["clock"][str(code)] = {"x": x, "y": y, "w": w, "h": h, "total": total,
                                          "frame": frame, "bag": bag, "data": bytearray(total)}
                self.changed = True
                return bytes([code + 1, 1, 0])
            if code % 4 == 2:                             # data packet: [code, idx, data]
                c = st["clock"].get(str(code - 2))
                if c is None:
                    return bytes([code + 1, p[1], p[2], 2])
                at = (p[1] * 256 + p[2]) * c["bag"]
                data = p[3:]
                if at + len(data) > c["total"]:
                    return bytes([code + 1, p[1], p[2], 2])
                c["data"][at:at + len(data)] = data
                self.changed = True
                return bytes([code + 1, p[1], p[2], 1])
            return bytes([code + 1, 2, 0])
        if cmd == 0x20:                                   # gettimeshow: [getcode, bag]
            c = st["clock"].get(str(p[0] & 0x7F))
            if c is None:
                return bytes([p[0] + 1]) + bytes(18)
            return bytes([p[0] + 1]) + struct.pack(">HHHHIIH", c["x"], c["y"], c["w"], c["h"],
                                                   c["total"], c["frame"], c["bag"])
        if cmd == 0x22:                                   # setcode: [flag, 6 digits] | [6 digits] | [0] | []
            if len(p) == 7:
                flag, digits = p[0], list(p[1:])
            elif len(p) == 6:
                flag, digits = 1, list(p)
            elif len(p) == 0 or (len(p) == 1 and p[0] == 0):
                flag, digits = 0, [0] * 6
            else:
                return b"\x02"
            if max(digits) > 9:
                return b"\x03"
            st["password"] = {"flag": flag, "digits": digits}
            self.changed = True
            return b"\x01"
        if cmd == 0x24:                                   # getcode
            return bytes([st["password"]["flag"]] + st["password"]["digits"])
        return b"\x01"                                    # directcmd, and anything else


def overlap(r, s):
    """Tells whether rectangle r (x, y, w, h) and slot or clock member s share area."""
    x, y, w, h = r
    return x < s["x"] + s["w"] and s["x"] < x + w and y < s["y"] + s["h"] and s["y"] < y + h


def make_frame(cmd, payload):
    n = len(payload) + 8
    body = bytes([cmd, n >> 8, n & 0xFF]) + payload
    s = sum(body) & 0xFFFF
    return ZITOU + body + bytes([s >> 8, s & 0xFF, ZIWEI])


def serve(args):
    state = load_state(args.state)
    panel = Panel(state)
    master, slave = os.openpty()
    # Raw mode, VMIN 1: no echo or byte translation, and a read returns what one write put in.
    # (A larger VMIN makes Linux cut reads at 64 bytes.)
    tty.setraw(slave)

    os.makedirs(args.dir, exist_ok=True)
    link = os.path.join(args.dir, "hid#vid_%s&pid_%s#panel" % (args.vid.lower(), args.pid.lower()))
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)

    def stop(signum, frame):
        if os.path.lexists(link):
            os.remove(link)
        sys.exit(0)
    for sig in (signal.SIGTERM, signal.SIGINT, signal.SIGHUP):
        signal.signal(sig, stop)
    save_state(state, args.state)
    log("device %s -> %s, state %s" % (link, os.ttyname(slave), args.state))

    pending = b""
    frame = b""
    last = time.monotonic()
    while True:
        data = os.read(master, 4096)
        now = time.monotonic()
        if now - last > 2.0 and (pending or frame):
            log("dropping an unfinished request (the editor reopened the device)")
            pending = frame = b""
        last = now
        pending += data
        while len(pending) >= REPORT:
            report, pending = pending[:REPORT], pending[REPORT:]
            if not frame and report[1:3] != ZITOU:
                log("dropping a report that does not start a frame: " + report[:12].hex())
                continue
            frame += report[1:]
            length = frame[3] * 256 + frame[4]
            if length < 8:
                log("bad frame length %d" % length)
                frame = b""
                continue
            if len(frame) < length:
                continue
            f, frame = frame[:length], b""
            if f[-1] != ZIWEI or sum(f[2:-3]) & 0xFFFF != f[-3] * 256 + f[-2]:
                log("bad frame (tail or checksum): " + f[:16].hex())
                continue
            payload = panel.handle(f[2], bytearray(f[5:-3]))
            if panel.changed:
                save_state(state, args.state)
                panel.changed = False
            reply = make_frame(f[2] + 1, payload)
            if args.verbose:
                log("cmd %02X len %d -> %s" % (f[2], length, payload[:8].hex()))
            for i in range(64, len(reply), 64):
                if reply[i] == 0:
                    log("warning: reply byte %d is 0; the editor reads that as no report and times out" % i)
            if args.delay:
                time.sleep(args.delay / 1000.0)
            for i in range(0, len(reply), 64):
                os.write(master, b"\x00" + reply[i:i + 64].ljust(64, b"\x00"))


def write_png(path, w, h, rgb565):
    """Writes big-endian RGB565 pixels as an RGB PNG."""
    rows = b""
    data = bytes(rgb565).ljust(w * h * 2, b"\x00")
    for y in range(h):
        row = bytearray(b"\x00")
        for x in range(w):
            v = data[(y * w + x) * 2] * 256 + data[(y * w + x) * 2 + 1]
            row += bytes([(v >> 11) * 255 // 31, ((v >> 5) & 63) * 255 // 63, (v & 31) * 255 // 31])
        rows += row

    def chunk(kind, body):
        return struct.pack(">I", len(body)) + kind + body + struct.pack(">I", zlib.crc32(kind + body))
    with open(path, "wb") as f:
        f.write(b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", w, h, 8, 2, 0, 0, 0))
                + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b""))


def dump(args):
    st = load_state(args.state)
    print("state file: %s" % args.state)
    print("current edit number: %d" % st["cur"])
    for k in sorted(st["slots"], key=int):
        s = st["slots"][k]
        if not (s["w"] or s["h"] or s["quantity"]):
            continue
        print("slot %3s: x=%d y=%d w=%d h=%d quantity=%d baglen=%d image bytes=%d"
              % (k, s["x"], s["y"], s["w"], s["h"], s["quantity"], s["baglen"], len(s["image"])))
        if args.png and s["quantity"] and s["w"] * s["h"]:
            write_png(os.path.join(args.png, "slot%s.png" % k), s["w"], s["h"], s["image"])
    for k in sorted(st["buttons"], key=int):
        b = st["buttons"][k]
        print("button %3s/%s: %s command=%s" % (k, int(k) + 1, "enabled" if b["enabled"] == 1 else "disabled", b["command"]))
    for k in sorted(st["clock"], key=int):
        c = st["clock"][k]
        print("clock 0x%02X: x=%d y=%d w=%d h=%d total=%d frame=%d bag=%d"
              % (int(k), c["x"], c["y"], c["w"], c["h"], c["total"], c["frame"], c["bag"]))
        if args.png and c["frame"] and c["w"] * c["h"]:
            write_png(os.path.join(args.png, "clock%02X.png" % int(k)), c["w"], c["total"] // (c["w"] * 2), c["data"])
    print("password: flag=%d digits=%s" % (st["password"]["flag"], "".join(map(str, st["password"]["digits"]))))


def main():
    ap = argparse.ArgumentParser(description="A stand-in for the LCD panel (USB HID over a pty).")
    ap.add_argument("--dir", default=os.environ.get("LCDHID_DIR") or "/tmp/lcdhid", help="device folder ($LCDHID_DIR, default /tmp/lcdhid)")
    ap.add_argument("--state", default=os.environ.get("LCDPANEL_STATE"), help="state JSON file ($LCDPANEL_STATE, default DIR/panel-state.json)")
    ap.add_argument("--vid", default="04CC")
    ap.add_argument("--pid", default="0802")
    ap.add_argument("--delay", type=int, default=0, help="ms to wait before each reply")
    ap.add_argument("-v", "--verbose", action="store_true", help="log every frame")
    ap.add_argument("--dump", action="store_true", help="print the state and exit")
    ap.add_argument("--png", help="with --dump: write the stored images as PNGs into this folder")
    args = ap.parse_args()
    if not args.state:
        args.state = os.path.join(args.dir, "panel-state.json")
    if args.dump:
        if args.png:
            os.makedirs(args.png, exist_ok=True)
        dump(args)
    else:
        serve(args)


if __name__ == "__main__":
    main()
