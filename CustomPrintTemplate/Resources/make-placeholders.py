#!/usr/bin/env python3
"""Writes the designer's placeholder images and cursors (plain shapes, no art) into this folder:
the toolbar images, the hospital logo, the window icon and the canvas tools' cursors."""
import os, struct, zlib

here = os.path.dirname(os.path.abspath(__file__))

def png(name, w, h, rgb):
    raw = b"".join(b"\0" + bytes(rgb) * w for _ in range(h))
    chunk = lambda t, d: struct.pack(">I", len(d)) + t + d + struct.pack(">I", zlib.crc32(t + d) & 0xffffffff)
    data = (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", w, h, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(raw)) + chunk(b"IEND", b""))
    open(os.path.join(here, name), "wb").write(data)

def icon(name, kind, pixel):
    """A 32x32 icon (kind 1) or cursor (kind 2, hot spot in the middle); pixel(x, y) gives BGRA."""
    n = 32
    rows = b"".join(bytes(pixel(x, y)) for y in range(n - 1, -1, -1) for x in range(n))
    mask = b"\0" * (n * 4)
    bmp = struct.pack("<IiiHHIIiiII", 40, n, n * 2, 1, 32, 0, len(rows) + len(mask), 0, 0, 0, 0) + rows + mask
    hx, hy = (1, 32) if kind == 1 else (16, 16)
    head = struct.pack("<HHH", 0, kind, 1) + struct.pack("<BBBBHHII", n, n, 0, 0, hx, hy, len(bmp), 22)
    open(os.path.join(here, name), "wb").write(head + bmp)

png("ParamTable.png", 16, 16, (0x40, 0x70, 0xb0))
png("ColorLump.png", 16, 16, (0xc0, 0x50, 0x40))
png("HospitalLogo.png", 64, 32, (0xc8, 0xc8, 0xc8))
icon("TitleIcon.ico", 1, lambda x, y: (0xb0, 0x70, 0x40, 0xff))
cross = lambda x, y: (0, 0, 0, 0xff) if x == 16 or y == 16 else (0, 0, 0, 0)
icon("Rectangle.cur", 2, cross)
icon("Combine.cur", 2, lambda x, y: (0, 0, 0, 0xff) if x in (12, 20) or y in (12, 20) else (0, 0, 0, 0))
