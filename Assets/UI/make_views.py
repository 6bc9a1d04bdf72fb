#!/usr/bin/env python3
"""Makes the FairyGUI views of UI packages from the game's binding code in src/.

    python3 Assets/UI/make_views.py <Package> [<Package> ...]

For each package it writes, under Assets/UI/<Package>/, a package.xml and one <Class>.xml for each
node class (a class of src/ with `const string URL = "ui://<package id><item id>"`), in the FairyGUI
editor's XML form that stubs/FairyGUI reads: the controllers, children and transitions at the
indices that the class's ConstructFromXML takes (and those the code looks up by name), the
controller pages that the code selects, the lists' default items, check buttons where the code uses
a button's selection, and blank image items for the `ui://<Package>/<Name>` URLs that the code (or
the config data) asks for. A package with no node class (art only) gets a package.xml of such images.

It never overwrites a file: the views are kept by hand afterwards. It only adds the items that an
existing package.xml lacks. What it cannot infer is left as a `TODO` comment in the XML.
"""
import bisect
import collections
import glob
import hashlib
import os
import re
import sys
from xml.sax.saxutils import escape, quoteattr

ROOT = os.path.dirname(os.path.dirname(os.path.dirname(os.path.abspath(__file__))))
SRC, UI = os.path.join(ROOT, 'src'), os.path.join(ROOT, 'Assets', 'UI')
ELEMENT = {'GImage': 'image', 'GObject': 'image', 'GTextField': 'text', 'GRichTextField': 'richtext',
           'GTextInput': 'text', 'GGraph': 'graph', 'GLoader': 'loader', 'GGroup': 'group', 'GList': 'list',
           'GMovieClip': 'movieclip'}
EXTENSION = {'GButton': 'Button', 'GLabel': 'Label', 'GProgressBar': 'ProgressBar', 'GSlider': 'Slider',
             'GComboBox': 'ComboBox'}
# Items made up within a package for children of plain FairyGUI component types: type -> (id, name).
GENERIC = {'GButton': ('genbtn', 'GenericButton'), 'GCheckButton': ('genchk', 'GenericCheckButton'),
           'GLabel': ('genlbl', 'GenericLabel'), 'GProgressBar': ('genbar', 'GenericProgressBar'),
           'GSlider': ('gensld', 'GenericSlider'), 'GComboBox': ('gencmb', 'GenericComboBox'),
           'GComponent': ('gencom', 'GenericComponent')}
TRANSITION_FRAMES = 6  # at 24 frames a second: a quarter of a second on the frame loop
TOKEN = re.compile(r'//[^\n]*|/\*.*?\*/|@"(?:[^"]|"")*"|\$?"(?:\\.|[^"\\\n])*"|\'(?:\\.|[^\'\\\n])*\'', re.S)
CHAIN = r'((?:\b\w+\s*\.\s*)*)'  # a.b. before a member


def mask(s):
    """(code, text): s with comments blanked; in code string contents are blanked too (same length)."""
    code, text, last = [], [], 0
    for m in TOKEN.finditer(s):
        t, blank = m.group(0), re.sub(r'[^\n]', ' ', m.group(0))
        code += [s[last:m.start()], blank if t[0] == '/' else t[0] + blank[1:-1] + t[-1]]
        text += [s[last:m.start()], blank if t[0] == '/' else t]
        last = m.end()
    return ''.join(code + [s[last:]]), ''.join(text + [s[last:]])


def closing(code, i, pair='{}'):
    """Index of the bracket that closes the one at i."""
    depth = 0
    for m in re.compile('[%s]' % re.escape(pair)).finditer(code, i):
        depth += 1 if m.group(0) == pair[0] else -1
        if depth == 0:
            return m.start()
    return len(code)


class Source:
    def __init__(self, path):
        self.path = os.path.relpath(path, ROOT)
        self.code, self.text = mask(open(path, encoding='utf-8-sig').read())
        self.lines = [m.start() for m in re.finditer('\n', self.code)]
        self.namespaces = [(m.start(), m.group(1)) for m in re.finditer(r'\bnamespace\s+([\w.]+)', self.code)]
        self.usings = re.findall(r'^\s*using\s+([\w.]+)\s*;', self.code, re.M)
        self.classes, self.decls = [], None

    def declarations(self, name):
        """Declarations of a variable, parameter or field: [match of (type, name, what follows)]."""
        if self.decls is None:
            self.decls = collections.defaultdict(list)
            for m in re.finditer(r'\b([\w.]+(?:<[\w.]+>)?)\s+(\w+)\s*(=|;|,|\)|\bin\b)', self.code):
                if m.group(1) not in ('return', 'new', 'else', 'in', 'out', 'ref', 'as', 'is', 'case'):
                    self.decls[m.group(2)].append(m)
        return self.decls.get(name, [])

    def where(self, pos):
        return '%s:%d' % (self.path, bisect.bisect(self.lines, pos) + 1)

    def namespace(self, pos):
        return ([n for p, n in self.namespaces if p < pos] or [''])[-1]

    def enclosing(self, pos):
        return ([c for c, s, e in self.classes if s <= pos < e] or [None])[-1]

    def argument(self, i):
        """The text inside the parentheses opening at i."""
        return self.text[i + 1:closing(self.code, i, '()')] if self.code[i:i + 1] == '(' else ''


class Cls:
    def __init__(self, name, ns, base=None):
        self.name, self.ns, self.base, self.params, self.url = name, ns, base, [], None
        self.fields, self.sources, self.usings = {}, [], []
        self.children, self.controllers, self.transitions = {}, {}, {}


removed = {os.path.join(SRC, f) for f in re.findall(r'<Compile Remove="([^"*]+)"', open(os.path.join(SRC, 'Game.csproj')).read())}
sources = [Source(p) for p in sorted(glob.glob(os.path.join(SRC, '**', '*.cs'), recursive=True))
           if os.sep + 'obj' + os.sep not in p and os.sep + 'bin' + os.sep not in p and p not in removed]
# Config data may name images too (ui://<Package>/<Name>).
data = [Source(p) for p in sorted(glob.glob(os.path.join(ROOT, 'Assets', 'StreamingAssets', '**', '*.*'), recursive=True))
        if p.endswith(('.json', '.txtpb', '.xml', '.txt'))]
classes, by_name, consts, enums = {}, collections.defaultdict(list), collections.defaultdict(set), {}
BINDING = re.compile(r'(\w+)=\(*(?:\(([\w.]+)\))?\(*GetChildAt\((\w+)\)\)*(?:as([\w.]+))?\)*$')

for src in sources:
    for m in re.finditer(r'\b(?:class|struct)\s+(\w+)\s*(<[^>{]*>)?\s*(?::\s*([^{]+?))?\s*(?:where\s[^{]*)?\{', src.code):
        start, ns = m.end() - 1, src.namespace(m.start())
        end = closing(src.code, start) + 1
        c = classes.get(ns + '.' + m.group(1))
        if c is None:
            c = classes[ns + '.' + m.group(1)] = Cls(m.group(1), ns)
            by_name[c.name].append(c)
        if m.group(3) and not c.base:
            c.base = m.group(3).split(',')[0].strip() if '<' not in m.group(3) else m.group(3).strip()
        c.params = re.findall(r'\w+', m.group(2) or '') or c.params
        c.sources.append(src)
        c.usings += src.usings
        src.classes.append((c, start, end))
        body = src.code[start:end]
        for f in re.finditer(r'(?:public|private|protected|internal)\s+(?:(?:static|readonly|new)\s+)*'
                             r'([\w.]+(?:<[\w.,\s]+>)?)\s+(\w+)\s*[;={]', body):
            c.fields.setdefault(f.group(2), f.group(1))
        url = re.search(r'const\s+string\s+URL\s*=\s*"ui://(\w+)"', src.text[start:end])
        c.url = c.url or (url and url.group(1))
        cx = re.search(r'override\s+(?:public\s+)?void\s+ConstructFromXML\s*\([^)]*\)\s*\{', body)
        for st in body[cx.end():closing(body, cx.end() - 1)].split(';') if cx else []:
            st = re.sub(r'\b(this|base)\.', '', re.sub(r'\s+', '', st))
            b, k = BINDING.match(st), re.match(r'(\w+)=Get(Controller|Transition)At\((\w+)\)$', st)
            if b:
                c.children[int(b.group(3), 0)] = (b.group(1), b.group(2) or b.group(4))
            elif k:
                (c.controllers if k.group(2) == 'Controller' else c.transitions)[int(k.group(3), 0)] = k.group(1)
            elif st not in ('', '}', 'ConstructFromXML(xml)'):
                print('%s: not understood in ConstructFromXML: %s' % (c.name, st), file=sys.stderr)
    for m in re.finditer(r'\bconst\s+(?:string|int)\s+(\w+)\s*=\s*("[^"]*"|-?\d+)\s*;', src.text):
        consts[m.group(1)].add(m.group(2))
    for m in re.finditer(r'\benum\s+(\w+)\s*(?::\s*\w+\s*)?\{([^}]*)\}', src.code):
        value, members = -1, {}
        for mm in [re.match(r'\s*(\w+)\s*(?:=\s*(-?\d+))?', part) for part in m.group(2).split(',')]:
            if mm:
                value = int(mm.group(2)) if mm.group(2) else value + 1
                members[mm.group(1)] = value
        enums[m.group(1)] = members
global_fields = collections.defaultdict(set)
for c in classes.values():
    for f, t in c.fields.items():
        global_fields[f].add(t)


def resolve(tname, ns, usings=()):
    """The class that a type name names in namespace ns with those usings, or None."""
    parts = re.sub(r'<.*|\s', '', tname or '').split('.')
    cands = [c for c in by_name.get(parts[-1], []) if len(parts) == 1 or c.ns.endswith('.'.join(parts[:-1]))]
    if len(cands) > 1:
        cands = [c for c in cands if c.ns == ns] or [c for c in cands if c.ns in usings] or cands
    return cands[0] if len(cands) == 1 else None


def resolve_at(tname, src, pos):
    return resolve(tname, src.namespace(pos), src.usings)


def chain(c):
    """c and its base classes of src/."""
    seen = []
    while c and c not in seen:
        seen.append(c)
        c = resolve(c.base, c.ns, c.usings)
    return seen


def field_type(c, name, generic_args=()):
    """The declared type of c's field (or property) name; a base's type parameter becomes c's type argument."""
    for k in chain(c):
        if name in k.fields:
            t = k.fields[name]
            return generic_args[k.params.index(t)] if t in k.params and len(generic_args) > k.params.index(t) else t
        args = re.findall(r'[\w.]+', re.sub(r'^[^<]*', '', k.base or ''))
        generic_args = [generic_args[k.params.index(a)] if a in k.params and k.params.index(a) < len(generic_args) else a
                        for a in args]
    return None


def resolve_ident(src, pos, name):
    """The class of a variable, parameter or field named name, as seen at pos of src."""
    decl = ([d for d in src.declarations(name) if d.end() <= pos] or [None])[-1]
    if decl:
        t = decl.group(1)
        if t == 'var' and decl.group(3) == '=':
            init = src.code[decl.end():decl.end() + 200]
            v = re.match(r'\s*(?:\(\s*([\w.]+)\s*\)|new\s+([\w.]+)|([\w.]+)\.CreateInstance\(|[^;]*?\bas\s+([\w.]+))', init)
            if not v:
                v = re.match(r'\s*([\w.\s]+);', init)
                return v and owner_of(src, decl.end(), v.group(1)) or None
            t = next(g for g in v.groups() if g)
        return resolve_at(t, src, pos)
    t = field_type(src.enclosing(pos), name) if src.enclosing(pos) else None
    if t is None and len(global_fields.get(name, ())) == 1:
        t = next(iter(global_fields[name]))
    return resolve_at(t, src, pos)


def owner_of(src, start, prefix):
    """The class whose member `prefix.member` names (prefix 'a.b.', at start); False when the code does not make it clear."""
    before = src.code[:start].rstrip()
    idents = [i for i in re.split(r'\s*\.\s*', prefix.strip()) if i]
    cast = re.search(r'\(\s*\w+\s+as\s+([\w.]+)\s*\)\s*\.$|\(\s*\(\s*([\w.]+)\s*\)\s*\w+\s*\)\s*\.$', before)
    if cast and not idents:
        return resolve_at(cast.group(1) or cast.group(2), src, start) or False
    if before.endswith('.'):
        return False
    idents = idents or ['this']
    c = src.enclosing(start) if idents[0] == 'this' else resolve_ident(src, start, idents[0])
    while c is None and len(idents) > 1:  # a static member of a class, maybe namespace-qualified
        c = resolve_at(idents[0], src, start)
        idents = idents[1:] if c else [idents[0] + '.' + idents[1]] + idents[2:]
    for name in idents[1:]:
        c = c and resolve_at(field_type(c, name), src, start)
    return c or False


# Uses of a member: member name -> [(owner class or False, kind, value, src, pos)].
uses = collections.defaultdict(list)
USE = re.compile(CHAIN + r'(\w+)\s*\.\s*(selectedPage|selectedIndex|SetSelectedPage|SetSelectedIndex|itemRenderer|'
                 r'AddItemFromPool|SetHook|selected|GetChild|GetController|GetTransition)\b')
for src in sources:
    for m in USE.finditer(src.code):
        owner, kind = owner_of(src, m.start(), m.group(1)), m.group(3).replace('SetSelected', 'selected')
        after = m.end() + len(src.code[m.end():]) - len(src.code[m.end():].lstrip())
        op = re.match(r'(==|!=|=(?!=))', src.code[after:after + 2])
        if kind == 'selected' or kind.startswith('Get'):  # a selection that the code uses; a lookup by name
            value = re.sub(r'^\s*"(\w+)"\s*$|.*', r'\1', src.argument(after))
        elif kind in ('selectedPage', 'selectedIndex') and src.code[after] == '(' or kind in ('SetHook', 'AddItemFromPool'):
            value = src.argument(after)
        elif op:
            end = src.code.find(';', after) if op.group(1) == '=' else after + 2 + len(
                re.match(r'\s*("[^"]*"|[\w.]*)', src.text[after + 2:]).group(0))
            value = src.text[after + len(op.group(1)):end].strip()
        elif kind == 'selectedPage' and re.search(r'switch\s*\(\s*$', src.code[:m.start()]):
            body = src.code.find('{', after)
            value = ' '.join(re.findall(r'case\s+("[^"]*")', src.text[body:closing(src.code, body)]))
        else:
            continue
        if kind == 'AddItemFromPool':
            cast = re.search(r'\(\s*([\w.]+)\s*\)\s*\(?\s*$', src.code[:m.start()]) or \
                re.match(r'\s*\)*\s*as\s+([\w.]+)', src.code[after + len(value) + 2:])
            value = (cast and cast.group(1)) or value.replace('.URL', '')
        uses[m.group(2)].append((owner, kind, value, src, m.start()))
    for m in re.finditer(r'(?<![.\w])(Get(?:Child|Controller|Transition))\s*\(\s*"(\w+)"\s*\)', src.code):
        uses['this'].append((src.enclosing(m.start()) or False, m.group(1), src.text[m.start(2):m.end(2)], src, m.start()))
    # Casts of a member (`x.icon as T`, `(T)x.icon`): a child that the binding takes as a plain type is
    # made from the item of the node class the code casts it to.
    for m in re.finditer(r'\bas\s+([\w.]+)|\(\s*([\w.]+)\s*\)\s*(?=[\w(])', src.code):
        if m.group(1):
            e = re.search(CHAIN + r'(\w+)\s+$', src.code[max(0, m.start() - 300):m.start()])
            t, start = m.group(1), e and m.start() - len(e.group(0))
        else:
            e = re.match(CHAIN + r'(\w+)\b(?!\s*[.(\[])', src.code[m.end():m.end() + 300])
            t, start = m.group(2), m.end()
        owner = e and e.group(2) != 'this' and owner_of(src, start, e.group(1))
        if owner and (e.group(1) or field_type(owner, e.group(2))):  # not a local variable
            uses[e.group(2)].append((owner, 'cast', t, src, start))


def subject(member, use):
    """The class of the object that a use (of kind selected or Get…) is made on."""
    return use[0] if member == 'this' else resolve(field_type(use[0], member), use[0].ns, use[0].usings)


# Node classes whose selection the code sets or reads (`btn.selected = true`): their views are check buttons.
checked = {subject(m, u) for m in uses for u in uses[m] if u[1] == 'selected' and u[0] is not False}
# Children, controllers and transitions that the code looks up by name: class -> [(kind, name)].
named = collections.defaultdict(list)
for m in uses:
    for u in uses[m]:
        if u[1].startswith('Get') and u[0] is not False and u[2]:
            named[subject(m, u)].append((u[1][3:], u[2]))


def member_uses(c, member, kinds):
    """Uses of c's member, its own files first (a use whose owner the code does not make clear is left out)."""
    found = [u for u in uses.get(member, []) if u[1] in kinds and u[0] is not False and
             (u[0] is c or u[0] in chain(c) or c in chain(u[0]))]
    return sorted(found, key=lambda u: (u[3] not in c.sources, u[3].path, u[4]))


def renderer_item(src, pos, value):
    """The type that a list's item renderer casts its item to."""
    handler = re.sub(r'^new\s+ListItemRenderer\s*\(|\)$|^this\.', '', value.strip()).strip()
    lam = re.match(r'(?:delegate\s*)?\(\s*(?:int\s+)?\w+\s*,\s*(?:[\w.]+\s+)?(\w+)\s*\)', handler)
    if lam:
        body, param = src.code[pos:pos + 3000], lam.group(1)
    else:
        d = re.search(r'\b' + re.escape(handler) + r'\s*\(\s*int\s+\w+\s*,\s*(?:FairyGUI\.)?GObject\s+(\w+)\s*\)\s*\{', src.code)
        if not d:
            return None
        body, param = src.code[d.end() - 1:closing(src.code, d.end() - 1)], d.group(1)
    cast = re.search(r'\(\s*([\w.]+)\s*\)\s*\(?\s*' + param + r'\b|\b' + param + r'\s+as\s+([\w.]+)', body)
    if cast:
        return cast.group(1) or cast.group(2)
    com = re.search(r'\b' + param + r'\.as(Com|Button|Label|ProgressBar|Slider)\b', body)
    return com and 'G' + com.group(1).replace('Com', 'Component')


def values(expr, src, pos, kind, local=True):
    """The page names (or, for selectedIndex, the indices) that an expression can give."""
    cond = re.match(r'[^?]*\?(.*):(.*)$', expr.strip().rstrip(')').lstrip('('))
    if cond:
        return values(cond.group(1), src, pos, kind, local) + values(cond.group(2), src, pos, kind, local)
    lits = re.findall(r'"([^"{]*)"', expr)
    ident = re.fullmatch(r'\(?\s*(?:\(int\)\s*)?([\w.]+)\s*\)?', expr.strip())
    if lits or not ident:
        return lits
    key = re.sub(r'^this\.', '', ident.group(1)).split('.')
    const = re.search(r'\bconst\s+(?:string|int)\s+%s\s*=\s*("[^"]*"|-?\d+)' % key[-1], src.text)
    owner = len(key) > 1 and owner_of(src, pos, '.'.join(key[:-1]) + '.')
    enum = enums.get(key[0] if key[1:2] and key[1] in enums.get(key[0], {}) else
                     re.sub(r'.*\.', '', owner and field_type(owner, key[-1]) or '-'))
    if re.fullmatch(r'\d+', key[-1]):
        return [key[-1]]
    if enum and len(key) == 2 and key[1] in enum:  # Enum.Member
        return [str(enum[key[1]])] if kind == 'selectedIndex' else [key[1]]
    if enum:  # a field of an enum type
        return [str(v) for v in enum.values()] if kind == 'selectedIndex' else list(enum)
    if const or len(key) > 1 and len(consts.get(key[-1], ())) == 1:
        return [(const.group(1) if const else next(iter(consts[key[-1]]))).strip('"')]
    if len(key) == 1 and local:  # a variable of an enum type, or the values assigned to it or compared with it
        decl = re.search(r'\b(\w+)\s+%s\s*[;=,)]' % key[0], src.code)
        if decl and decl.group(1) in enums:
            e = enums[decl.group(1)]
            return [str(v) for v in e.values()] if kind == 'selectedIndex' else list(e)
        found = [v for rhs in re.findall(r'\b%s\s*(?:==|=(?!=))\s*([^;)&|]*)' % key[0], src.text)
                 for v in values(rhs, src, pos, kind, False)]
        return found or ([next(iter(consts[key[0]])).strip('"')] if len(consts.get(key[0], ())) == 1 else [])
    return []


def pages(c, name, todos):
    """The page names of c's controller name and the number of pages that the code's indices need."""
    names, count = [], 0
    for owner, kind, value, src, pos in member_uses(c, name, ('selectedPage', 'selectedIndex')):
        found = values(value, src, pos, kind)
        if not found:
            todos.append('%s %s %s (%s)' % (name, kind, value, src.where(pos)))
        for v in found:
            if kind == 'selectedIndex' and v.isdigit():
                count = max(count, int(v) + 1)
            elif kind == 'selectedPage' and v not in names:
                names.append(v)
    return names, count


class Package:
    def __init__(self, name):
        self.name, self.dir = name, os.path.join(UI, name)
        ids = collections.Counter(c.url[:8] for c in classes.values() if c.url and c.ns == name)
        existing = self.read_existing()
        self.id = (existing and existing[0]) or (ids and ids.most_common(1)[0][0]) or hashlib.md5(name.encode()).hexdigest()[:8]
        self.nodes = sorted((c for c in classes.values() if c.url and c.url.startswith(self.id)), key=lambda c: c.name)
        self.generics, self.needs = set(), set()

    def read_existing(self):
        path = os.path.join(self.dir, 'package.xml')
        if os.path.exists(path):
            xml = open(path, encoding='utf-8').read()
            return re.search(r'<packageDescription id="(\w+)"', xml).group(1), xml

    def item_url(self, tname, ns, usings):
        """ui:// URL of the item that a child or list item of this type is made from, or None."""
        k, t = resolve(tname, ns, usings), re.sub(r'^FairyGUI\.', '', tname or '')
        if k and k.url:
            return 'ui://' + k.url
        if t in GENERIC:
            self.generics.add(t)
            return 'ui://%s%s' % (self.id, GENERIC[t][0])

    def child(self, c, index, name, tname, out):
        attrs = 'id="n%d" name=%s xy="0,%d" size="100,40"' % (index, quoteattr(name), index * 40)
        t, k = re.sub(r'^FairyGUI\.', '', tname or 'GImage'), resolve(tname, c.ns, c.usings)
        if t == 'GButton' and member_uses(c, name, ('selected',)):
            tname = t = 'GCheckButton'
        for owner, kind, value, src, pos in member_uses(c, name, ('cast',)) if t in GENERIC or t == 'GObject' else []:
            cast = resolve_at(value, src, pos)
            if cast and cast.url:
                tname, k = cast.ns + '.' + cast.name, cast
                break
        if t in ELEMENT and not k:
            extra = ' input="true"' if t == 'GTextInput' else ' type="rect"' if t == 'GGraph' else ''
            if t == 'GList':
                item = self.list_item(c, name)
                extra += ' layout="column"' + (' defaultItem="%s"' % item if item.startswith('ui://') else '')
                if not item.startswith('ui://'):
                    out.append('    <list %s%s><!-- TODO: defaultItem: %s --></list>' % (attrs, extra, escape(item)))
                    return
            out.append('    <%s %s%s%s/>' % (ELEMENT[t], attrs, extra, ' text=""' if ELEMENT[t].endswith('text') else ''))
            return
        url = self.item_url(tname, c.ns, c.usings)
        if url is None:
            out.append('    <image %s/><!-- TODO: %s is no item of a package -->' % (attrs, escape(tname)))
            return
        if url[5:13] != self.id:
            self.needs.add(url[5:13])
        out.append('    <component %s src="%s"%s/>' % (attrs, url[13:], '' if url[5:13] == self.id else ' pkg="%s"' % url[5:13]))

    def list_item(self, c, name):
        tried = []
        for owner, kind, value, src, pos in member_uses(c, name, ('itemRenderer', 'AddItemFromPool')):
            url = self.item_url(renderer_item(src, pos, value) if kind == 'itemRenderer' else value,
                                src.namespace(pos), src.usings)
            if url:
                return url
            tried.append('%s %s (%s)' % (kind, value, src.where(pos)))
        return '; '.join(tried) or 'no item renderer or AddItemFromPool cast found'

    def component(self, c):
        base = re.sub(r'^FairyGUI\.', '', chain(c)[-1].base or 'GComponent')  # the FairyGUI type it derives from
        bound = {'children': {}, 'controllers': {}, 'transitions': {}}
        for k in reversed(chain(c)):
            for attr in bound:
                bound[attr].update(getattr(k, attr))
        for kind, name in [x for k in chain(c) for x in named.get(k, [])]:  # looked up by name: put after the rest
            d = bound[{'Child': 'children', 'Controller': 'controllers', 'Transition': 'transitions'}[kind]]
            if name not in [v[0] if kind == 'Child' else v for v in d.values()]:
                d[max(d, default=-1) + 1] = (name, {'icon': 'GLoader', 'title': 'GTextField'}.get(name)) if kind == 'Child' else name
        ext, kids, ctrls, trans = EXTENSION.get(base), bound['children'], bound['controllers'], bound['transitions']
        windowed = any(re.match(r'PopupWindow<\s*(?:\w+\.)?%s\s*>' % c.name, k.base or '') for k in classes.values())
        size = '750,1334' if windowed else '100,40' if c.name.startswith('Generic') else '300,200'
        out = ['<?xml version="1.0" encoding="utf-8"?>', '<component size="%s"%s>' % (size, ' extention="%s"' % ext if ext else '')]
        for i in range(max(ctrls, default=-1) + 1):
            name, todos = ctrls.get(i, 'button' if i == 0 and base == 'GButton' else 'c%d' % i), []
            names, count = (['up', 'down'], 0) if name == 'button' else pages(c, name, todos)
            names += [''] * (max(count, 1 if names else 2) - len(names))
            out += ['  <!-- TODO: %s -->' % escape(t) for t in todos[:4]]
            if len(todos) > 4:
                out.append('  <!-- TODO: and %d more uses whose page comes from a variable -->' % (len(todos) - 4))
            out.append('  <controller name=%s pages=%s selected="0"/>' % (
                quoteattr(name), quoteattr(','.join('%d,%s' % p for p in enumerate(names)))))
        if base == 'GButton' and not ctrls:
            out.append('  <controller name="button" pages="0,up,1,down" selected="0"/>')
        out.append('  <displayList>')
        for i in range(max(kids, default=-1) + 1):
            self.child(c, i, *kids.get(i, ('n%d' % i, None)), out)
        n = max(kids, default=-1) + 1
        for extra in (('title', 'icon') if ext in ('Button', 'Label') else ('title',) if ext == 'ProgressBar' else ()):
            if extra not in {v[0] for v in kids.values()}:
                self.child(c, n, extra, 'GTextField' if extra == 'title' else 'GLoader', out)
                n += 1
        out.append('  </displayList>')
        for i in range(max(trans, default=-1) + 1):
            name, labels = trans.get(i, 't%d' % i), []
            for owner, kind, value, src, pos in member_uses(c, name, ('SetHook',)):
                labels += [l for l in re.findall(r'^\s*"([^"]*)"', value) if l not in labels]
            out.append('  <transition name=%s>' % quoteattr(name))
            out += ['    <item time="%d" type="Alpha" value="1" label=%s/>' % (j * TRANSITION_FRAMES // len(labels), quoteattr(l))
                    for j, l in enumerate(labels)]
            out += ['    <item time="0" type="Alpha" tween="true" duration="%d" value="1" endValue="1"/>' % TRANSITION_FRAMES,
                    '  </transition>']
        if ext:
            check = ext == 'Button' and (c in checked or c.name == 'GenericCheckButton')
            out.append('  <%s%s/>' % (ext, ' mode="Check"' if check else ''))
        return '\n'.join(out + ['</component>']) + '\n'

    def images(self):
        """Names of this package's images that the code asks for by ui://<Package>/<Name>, and name patterns."""
        names, patterns = [], []
        for src in sources + data:
            for m in re.finditer(r'ui://%s/([^"\'\s<>]+)' % self.name, src.text):
                if m.group(1) in (c.name for c in self.nodes) or m.group(1) in names:
                    continue
                if '{' in m.group(1) or re.match(r'"\s*\+', src.text[m.end():]):
                    if not [p for p in patterns if p.startswith(m.group(1) + ' ')]:
                        patterns.append('%s (%s)' % (m.group(1), src.where(m.start())))
                else:
                    names.append(m.group(1))
        return names, patterns

    def write(self):
        os.makedirs(self.dir, exist_ok=True)
        items = []
        views = [(c, c.url[8:]) for c in self.nodes]
        while views:  # the node classes, then the generic items that their children use
            c, iid = views.pop(0)
            items.append(('component', iid, c.name + '.xml'))
            path = os.path.join(self.dir, c.name + '.xml')
            if not os.path.exists(path):
                open(path, 'w', encoding='utf-8').write(self.component(c))
            if not views:
                views = [(Cls(GENERIC[t][1], self.name, t.replace('Check', '')), GENERIC[t][0]) for t in sorted(self.generics)
                         if GENERIC[t][0] not in [i[1] for i in items]]
        images, patterns = self.images()
        self.write_package(items + [('image', 'img%d' % i, n + '.png') for i, n in enumerate(images)], patterns)
        for pid in sorted(self.needs):
            print('%s: children use items of package %s' % (self.name, pid))
        for m in sorted({m for c in self.nodes for k in chain(c) for m in k.fields} & set(uses)):
            for u in uses[m]:
                if u[0] is False and u[1] != 'cast':
                    print('%s: left out, as its owner is not clear: %s %s %s (%s)' % (self.name, m, u[1], u[2], u[3].where(u[4])))

    def write_package(self, items, patterns):
        existing = self.read_existing()
        if existing:
            xml, new = existing[1], []
            ids = set(re.findall(r'\bid="([^"]+)"', xml))
            for kind, iid, name in items:
                if name not in re.findall(r'\bname="([^"]+)"', xml):
                    n = 0
                    while iid in ids:  # a new image takes the next free img<n>
                        iid, n = ('img%d' % n if kind == 'image' else iid + 'x'), n + 1
                    ids.add(iid)
                    new.append('    <%s id="%s" name=%s path="/" exported="true"/>\n' % (kind, iid, quoteattr(name)))
            if new:
                open(os.path.join(self.dir, 'package.xml'), 'w', encoding='utf-8').write(
                    xml.replace('  </resources>', ''.join(new) + '  </resources>', 1))
            return
        head = ('%s views, made by make_views.py from the binding code and then kept by hand. Item ids come from\n'
                '     the nodes\' URLs (ui://%s + item id); the Generic* items (ids gen...) are made up for children of\n'
                '     plain FairyGUI types, and the images (ids img...) are made-up blank placeholders.' % (self.name, self.id)
                if self.nodes else
                '%s: a package that the code loads for its art only, made by make_views.py. The package id and the\n'
                '     image ids are made up; the images that the code asks for are blank placeholders.' % self.name)
        lines = ['<?xml version="1.0" encoding="utf-8"?>', '<!-- %s -->' % head, '<packageDescription id="%s">' % self.id,
                 '  <resources>'] + ['    <%s id="%s" name=%s path="/" exported="true"/>' % (k, i, quoteattr(n)) for k, i, n in items]
        lines += ['    <!-- TODO: images named %s -->' % escape(p) for p in patterns]
        lines += ['  </resources>', '  <publish name="%s"/>' % self.name, '</packageDescription>']
        open(os.path.join(self.dir, 'package.xml'), 'w', encoding='utf-8').write('\n'.join(lines) + '\n')


if __name__ == '__main__':
    if len(sys.argv) < 2:
        sys.exit(__doc__)
    for arg in sys.argv[1:]:
        p = Package(arg)
        p.write()
        print('%s: package %s, %d node classes' % (arg, p.id, len(p.nodes)))
