#!/usr/bin/env python3
"""Writes the texts' resource sets the programs read from MultiLanguage beside them, in their
plainest working form: LabXpert.resources beside this script (the lab client's, which
LabXpertManage and Upgrade read too) and HostClient's MultiLanguage/HostClient.resources.

Each set holds one entry for every "IDS_..." literal in the C# files its programs are built from
(the library's and their own, as their project files list them), whose text is the id itself, as
ResManager.GetStrOrId shows an id. Run it again after adding an id: python3 make_resources.py
(it needs Mono's resgen, from mono-complete)
"""
import glob
import os
import re
import subprocess
import tempfile

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', '..')
LIBRARY = 'Library/Library.csproj'
SETS = {
    'LabXpertDmuClient/MultiLanguage/LabXpert.resources':
        [LIBRARY, 'LabXpertDmuClient/LabXpertDmuClient.csproj',
         'LabXpertManage/LabXpertManage.csproj', 'Upgrade/Upgrade.csproj'],
    'Quavito.Hematology.HostClient/MultiLanguage/HostClient.resources':
        [LIBRARY, 'Quavito.Hematology.HostClient/HostClient.csproj'],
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


def write(path, ids):
    """A .resources file of string entries, written by Mono's resgen from a name=value list."""
    with tempfile.TemporaryDirectory() as folder:
        listing = os.path.join(folder, 'texts.txt')
        with open(listing, 'w', encoding='utf-8') as f:
            f.writelines('%s=%s\n' % (i, i) for i in sorted(ids))
        subprocess.run(['resgen', listing, os.path.join(ROOT, path)], check=True, stdout=subprocess.DEVNULL)


def main():
    for path, projects in SETS.items():
        ids = set()
        for project in projects:
            for source in sources(project):
                ids.update(re.findall(r'"(IDS_[A-Za-z0-9_]+)"', open(source, encoding='utf-8-sig', errors='replace').read()))
        write(path, ids)


if __name__ == '__main__':
    main()
