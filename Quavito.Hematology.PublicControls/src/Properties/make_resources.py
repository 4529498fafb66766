#!/usr/bin/env python3
"""Writes the resource sets whose images no file holds, in their plainest working form:
Resources.resx beside this script (the controls' theme), HostClient's and LabXpertManage's
Properties/Resources.resx.

No art ships with the sources, so every image a job reads by name is a blank placeholder of one
flat colour (or clear, where the control's own drawing should show through), in the size the
reading control lays it out at; the theme's size and colour tables hold the keys of ThemeConst.
Run it again after changing a line below: python3 make_resources.py
"""
import base64
import os
import struct
import zlib

# Flat colours (R, G, B, A), taken from ClassicColorTable.
CLEAR = (0, 0, 0, 0)
DARK = (28, 39, 54, 255)          # MainFormBack
MIDDLE = (81, 96, 115, 255)       # TabControlBack
STATUS = (134, 145, 168, 255)     # HostStatusUnit
LIGHT = (239, 247, 249, 255)      # TabPanelBack
HEADER = (219, 228, 234, 255)     # DgvRowHeaderDark
GENERAL = (195, 207, 221, 255)    # GeneralBkg
FLOAT = (226, 240, 255, 255)      # SearchFloat
FOCUS = (209, 232, 255, 255)      # SearchAvaiable
PRESS = (128, 159, 191, 255)      # SearchInvalid
INVALID = (224, 224, 224, 255)    # ReadOnlyBkg
SELECTION = (0, 74, 143, 255)     # DgvCurrentCellFrame
WHITE = (255, 255, 255, 255)

# Pieces that the drawing helpers stretch are given at least the size of the largest area they
# fill (a screen): Mono's libgdiplus draws a piece stretched along one side only at its own size,
# so a narrow piece would leave the rest of its area unpainted.
WIDE = 1920   # stretched along the width
TALL = 1200   # stretched along the height
FILL = 256    # stretched both ways

# State of a control -> its flat colour.
STATES = {'Available': GENERAL, 'Float': FLOAT, 'Focus': FOCUS, 'Press': PRESS, 'Invalid': INVALID}
CAPTION_STATES = {'Available': MIDDLE, 'Float': STATUS, 'Focus': STATUS, 'Press': DARK, 'Invalid': INVALID}

SIZE_TABLE = [
    ('BtnHeight', 34),          # MRButton's fixed height, the ConstHeight its designers give
    ('RadioBtnHPadding', 0),
    ('RadioBtnVPadding', 0),
    ('CkbHPadding', 0),         # MRCheckBox's padding round its check image
    ('CkbVPadding', 0),
    ('FormCaptionHeight', 30),  # MRFormFoundation's caption (drag area and title)
    ('FormCaptionLeft', 10),
    ('FormShadowEnabled', 0),
    ('FormRoundRadius', 0),
    ('FormBtnTop', 3),          # caption buttons, 24 high, centred in the caption
    ('FormBtnRight', 5),
    ('TabTextButtom', 5),
    ('TouchCkbHPadding', 0),
    ('TouchCkbVPadding', 0),
]

COLOR_TABLE = [
    ('TextDark', (255, 37, 48, 64)),  # A, R, G, B as ClassicImageTable reads them
]

IMAGES = {}


def add(names, size, colour):
    for name in names:
        IMAGES[name] = (size, colour)


def states(prefix, sizes, table, keys, sep=''):
    for key in keys:
        add([prefix + sep + key], sizes, table[key])




def nine(names, caption, top, body):
    """A nine-piece frame: corners 8 wide, the caption row `caption` high, the edges 8 thick."""
    add([names[0], names[2]], (8, caption), top)
    add([names[1]], (WIDE, caption), top)
    add([names[3], names[5]], (8, TALL), body)
    add([names[4]], (FILL, FILL), body)
    add([names[6], names[8]], (8, 8), body)
    add([names[7]], (WIDE, 8), body)


# MRFormFoundation: the nine-piece frame (caption row 2 higher: the frame is drawn 2 beyond the
# window) and the caption buttons, whose image size is the button's size.
nine(['BoxTitleBar1', 'BoxTitleBar2', 'BoxTitleBar3'] + ['ContentBox%d' % i for i in range(4, 10)], 32, DARK, LIGHT)
states('Close', (40, 24), CAPTION_STATES, ['Available', 'Float', 'Focus', 'Press', 'Invalid'])
for prefix in ('Maximize', 'Minimum', 'RestoreDown'):
    states(prefix, (30, 24), CAPTION_STATES, ['Available', 'Float', 'Focus', 'Press', 'Invalid'])

# MRButton: left, stretched middle and right pieces, as high as the highest ConstHeight its
# designers give (a button shows the top of each piece).
for state in ('Available', 'Float', 'Focus', 'Press', 'Invalid'):
    add(['Btn%sLeft' % state, 'Btn%sRight' % state], (4, 100), STATES[state])
    add(['Btn%sMiddle' % state], (1024, 100), STATES[state])

# MRCheckBox and TouchCheckBox draw their image over the base check box: clear, so the base
# glyph shows the state.
for kind in ('Selected', 'Unselected', 'Complex'):
    add(['Ckb%s%s' % (kind, s) for s in ('', 'Float', 'Focus', 'Invalid')], (13, 13), CLEAR)
    add(['TouchCkb%s%s' % (kind, s) for s in ('', 'Float', 'Focus', 'Invalid', 'Press')], (13, 13), CLEAR)

# MRBackImgSelectedButton: a button's whole face, darker when selected.
add(['ChooseSelected%s' % s for s in ('', 'Float', 'Focus')], (80, 30), PRESS)
add(['ChooseSelectedInvalid', 'ChooseUnselectedInvalid'], (80, 30), INVALID)
add(['ChooseUnselected'], (80, 30), GENERAL)
add(['ChooseUnselectedFloat'], (80, 30), FLOAT)
add(['ChooseUnselectedFocus'], (80, 30), FOCUS)

# Nine-piece panels: MRGroupBox (caption 28), PlatePanel (caption 30), CombinationTrackBar.
nine(['GroupBox%d' % i for i in range(1, 10)], 28, HEADER, LIGHT)
nine(['ClassificationBox%d' % i for i in range(1, 10)], 28, HEADER, LIGHT)
nine(['TitleBar1', 'TitleBar2', 'TitleBar3'] + ['Plate%d' % i for i in range(4, 10)], 30, HEADER, LIGHT)
nine(['Background%d' % i for i in range(1, 10)], 8, LIGHT, LIGHT)

# TitlePanel's title (31 high); MRDataGridView's header and selected row (27 high).
add(['ListTitleBar1', 'ListTitleBar3'], (8, 31), HEADER)
add(['ListTitleBar2'], (WIDE, 31), HEADER)
add(['SortBar1', 'SortBar3'], (4, 27), HEADER)
add(['SortBar2'], (WIDE, 27), HEADER)
add(['SelectedBar2'], (WIDE, 27), FOCUS)
add(['Selected'], (8, 8), SELECTION)

# MRNumericUpDown's arrows (stretched into their halves).
for prefix in ('Next', 'Previous'):
    states(prefix, (64, 64), STATES, ['Available', 'Float', 'Press', 'Invalid'])

# WatermarkControl's search and drop-down buttons (38x32).
states('SearchIcon', (38, 32), STATES, ['Available', 'Float', 'Focus', 'Press', 'Invalid'], '_')
add(['searchsetarrow'], (38, 32), FOCUS)

# GroupDataGridViewRow's group icon and drop-down button.
add(['MinusIconAvailable', 'PlugIconAvailable'], (16, 16), PRESS)
states('', (64, 64), STATES, ['Available', 'Float', 'Press', 'Invalid'])

# Lamp: the whole lamp (112x47) in its colour, off and blinking.
add(['Close'], (112, 47), INVALID)
add(['Green'], (112, 47), (0, 160, 0, 255))
add(['GreenFlicker'], (112, 47), (128, 224, 128, 255))
add(['Yellow'], (112, 47), (230, 190, 0, 255))
add(['YellowFlicker'], (112, 47), (255, 230, 128, 255))
add(['Red'], (112, 47), (200, 0, 0, 255))
add(['RedFlicker'], (112, 47), (255, 128, 128, 255))

# MRFlowCaptionBar: background (stretched), logo and the tabs' three pieces.
add(['MenuBarBackground'], (WIDE, FILL), DARK)
add(['Logo'], (120, 40), CLEAR)
add(['AFloat1', 'AFloat3'], (4, 40), MIDDLE)
add(['AFloat2'], (WIDE, 40), MIDDLE)
add(['ASelected1', 'ASelected3'], (4, 40), STATUS)
add(['ASelected2'], (WIDE, 40), STATUS)

# CommandMenuItem's new-item mark; CommonAskForm's picture (32x32).
add(['NewTip'], (8, 8), (200, 0, 0, 255))
add(['Ask', 'AskInfo'], (32, 32), CLEAR)

# Icons: GroupDataGridView's no-move cursor.
ICONS = {'NoMove': ((32, 32), CLEAR)}

# HostClient: the caption buttons of its main window and dialogs (27x30 on the caption).
HOST_CAPTION = {'Available': (57, 94, 133, 255), 'Float': (90, 130, 170, 255), 'Focus': (90, 130, 170, 255),
                'Press': (25, 45, 66, 255), 'Invalid': (118, 118, 118, 255)}
HOST_IMAGES = {}
for prefix in ('Close', 'Min'):
    for state, colour in HOST_CAPTION.items():
        HOST_IMAGES['%s_%s' % (prefix, state)] = ((27, 30), colour)
HOST_IMAGES['Setting'] = ((27, 30), HOST_CAPTION['Available'])
HOST_IMAGES['Setting_Select'] = ((27, 30), HOST_CAPTION['Float'])
HOST_IMAGES['SettingPress'] = ((27, 30), HOST_CAPTION['Press'])

# LabXpertManage: the tray icon, one colour per service state.
MANAGE_ICONS = {'stop': ((16, 16), (200, 0, 0, 255)), 'run': ((16, 16), (0, 160, 0, 255)),
                'starting_1': ((16, 16), (230, 190, 0, 255)), 'starting_2': ((16, 16), (255, 230, 128, 255))}


def png(size, colour):
    w, h = size
    row = b'\x00' + bytes(colour) * w
    raw = zlib.compress(row * h, 9)

    def chunk(kind, data):
        body = kind + data
        return struct.pack('>I', len(data)) + body + struct.pack('>I', zlib.crc32(body) & 0xffffffff)
    return (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', w, h, 8, 6, 0, 0, 0))
            + chunk(b'IDAT', raw) + chunk(b'IEND', b''))


def ico(size, colour):
    """A flat 32-bit icon: one BMP entry (BGRA rows, then the AND mask, all taken from alpha)."""
    w, h = size
    r, g, b, a = colour
    mask_row = ((w + 31) // 32) * 4
    header = struct.pack('<IiiHHIIiiII', 40, w, h * 2, 1, 32, 0, 0, 0, 0, 0, 0)
    data = header + bytes((b, g, r, a)) * (w * h) + (b'\x00' if a else b'\xff') * (mask_row * h)
    return struct.pack('<HHH', 0, 1, 1) + struct.pack('<BBBBHHII', w % 256, h % 256, 0, 0, 1, 32, len(data), 22) + data


def value(data):
    text = base64.b64encode(data).decode('ascii')
    return '\n'.join('        ' + text[i:i + 80] for i in range(0, len(text), 80))


def write(path, images, icons, strings=()):
    out = ['<?xml version="1.0" encoding="utf-8"?>',
           '<!-- Written by make_resources.py (Quavito.Hematology.PublicControls/src/Properties): flat',
           '     placeholder images in their plainest working form. -->',
           '<root>']
    for name, val in (('resmimetype', 'text/microsoft-resx'), ('version', '2.0'),
                      ('reader', 'System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089'),
                      ('writer', 'System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089')):
        out += ['  <resheader name="%s">' % name, '    <value>%s</value>' % val, '  </resheader>']
    out += ['  <assembly alias="System.Drawing" name="System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" />']
    for name, text in strings:
        out += ['  <data name="%s" xml:space="preserve">' % name, '    <value>%s</value>' % text, '  </data>']
    for kind, table, encode in (('Bitmap', images, png), ('Icon', icons, ico)):
        for name in sorted(table, key=str.lower):
            out += ['  <data name="%s" type="System.Drawing.%s, System.Drawing" mimetype="application/x-microsoft.net.object.bytearray.base64">' % (name, kind),
                    '    <value>', value(encode(*table[name])), '    </value>', '  </data>']
    out.append('</root>')
    with open(path, 'w') as f:
        f.write('\n'.join(out) + '\n')


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    root = os.path.join(here, '..', '..', '..')
    sizes = '&#xD;\n'.join('%s = %d' % kv for kv in SIZE_TABLE)
    colours = '&#xD;\n'.join('%s = %s' % (k, ', '.join(str(c) for c in v)) for k, v in COLOR_TABLE)
    write(os.path.join(here, 'Resources.resx'), IMAGES, ICONS, [('SizeTable', sizes), ('ColorTable', colours)])
    write(os.path.join(root, 'Quavito.Hematology.HostClient', 'src', 'Properties', 'Resources.resx'), HOST_IMAGES, {})
    write(os.path.join(root, 'LabXpertManage', 'src', 'Properties', 'Resources.resx'), {}, MANAGE_ICONS)


if __name__ == '__main__':
    main()
