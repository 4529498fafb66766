#!/usr/bin/env python3
"""Writes the texts' resource sets the programs read from MultiLanguage beside them, in their
plainest working form: LabXpert.resources beside this script (the lab client's, which
LabXpertManage and Upgrade read too) and HostClient's MultiLanguage/HostClient.resources.

Each set holds one entry for every "IDS_..." literal in the C# files its programs are built from
(the library's and their own, as their project files list them), whose text is the id itself, as
ResManager.GetStrOrId shows an id. Run it again after adding an id: python3 make_resources.py
"""
import glob
import os
import re
import struct

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', '..')
LIBRARY = 'Library/Library.csproj'
SETS = {
    '033_LabXpertDmuClient/MultiLanguage/LabXpert.resources':
        [LIBRARY, '033_LabXpertDmuClient/LabXpertDmuClient.csproj',
         '018_LabXpertManage/LabXpertManage.csproj', '030_Upgrade/Upgrade.csproj'],
    '043_QuavitoHematologyHostClient/MultiLanguage/HostClient.resources':
        [LIBRARY, '043_QuavitoHematologyHostClient/HostClient.csproj'],
}


def sources(project):
    """The C# files a project compiles: its Compile items, or every file below it by default."""
    folder = os.path.dirname(os.path.join(ROOT, project))
    text = open(os.path.join(ROOT, project), encoding='utf-8').read()

    def files(kind):
        found = set()
        for items in re.findall(r'<Compile %s="([^"]+)"' % kind, text):
            for item in items.split(';'):
                found.update(os.path.normpath(f) for f in glob.glob(os.path.join(folder, item), recursive=True))
        return found
    included = files('Include') if 'EnableDefaultCompileItems>false' in text else files('Include') | {
        os.path.normpath(f) for f in glob.glob(os.path.join(folder, '**', '*.cs'), recursive=True)
        if not re.search(r'[/\\](obj|bin)[/\\]', os.path.relpath(f, folder))}
    return included - files('Remove')


def text(s):
    """A string as BinaryWriter writes it: its length in bytes, 7 bits a byte, then the bytes."""
    n, out = len(s), bytearray()
    while n >= 0x80:
        out.append(n & 0x7F | 0x80)
        n >>= 7
    return bytes(out) + bytes([n]) + s


def write(path, ids):
    """A .resources file of string entries, laid out as System.Resources.ResourceWriter does."""
    ids = sorted(ids)
    kinds = text(b'System.Resources.ResourceReader, mscorlib, Version=4.0.0.0, Culture=neutral, '
                 b'PublicKeyToken=b77a5c561934e089') + text(b'System.Resources.RuntimeResourceSet')
    head = struct.pack('<III', 0xBEEFCACE, 1, len(kinds)) + kinds + struct.pack('<iii', 2, len(ids), 0)
    head += bytes(b'PAD'[i % 3] for i in range(-len(head) % 8))
    names, data, index = b'', b'', []
    for name in ids:
        h = 5381
        for c in name:
            h = ((h << 5) + h ^ ord(c)) & 0xFFFFFFFF
        index.append((h - (1 << 32) if h >= 1 << 31 else h, len(names)))
        names += text(name.encode('utf-16-le')) + struct.pack('<i', len(data))
        data += b'\x01' + text(name.encode('utf-8'))
    index.sort()
    head += b''.join(struct.pack('<i', h) for h, _ in index) + b''.join(struct.pack('<i', p) for _, p in index)
    with open(os.path.join(ROOT, path), 'wb') as f:
        f.write(head + struct.pack('<i', len(head) + 4 + len(names)) + names + data)


def main():
    for path, projects in SETS.items():
        ids = set()
        for project in projects:
            for source in sources(project):
                ids.update(re.findall(r'"(IDS_[A-Za-z0-9_]+)"', open(source, encoding='utf-8-sig', errors='replace').read()))
        write(path, ids)


if __name__ == '__main__':
    main()
