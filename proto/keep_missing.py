#!/usr/bin/env python3
"""Keeps, of protoc's C# output, only what no file of src/ holds.

usage: keep_missing.py GENERATED_DIR SRC_DIR [OUT_DIR]

For each generated XxxConfig.g.cs:
- a class that src/ declares and that is not partial there is dropped whole;
- a class that src/ declares as partial keeps only the members that no part in src/ declares
  (a hand half that holds the fields and the codec methods gets Parser, Descriptor, the
  constructors, Clone, Equals, GetHashCode and ToString from here);
- a class that src/ does not declare is kept whole;
- a type that src/ declares in another namespace than the .proto's is named by its real
  namespace in the kept code.
The kept classes go to SRC_DIR/<file>.g.cs; a file with nothing left is not written.
"""
import os
import re
import sys

GEN, SRC = sys.argv[1], sys.argv[2]
OUT = sys.argv[3] if len(sys.argv) > 3 else SRC

CLASS_RE = re.compile(r'^(\s*)(?:\[[^\]]*\]\s*)*(?:public|internal)\s+(?:static\s+|sealed\s+)*(partial\s+)?(?:static\s+|sealed\s+)*class\s+(\w+)')
NS_RE = re.compile(r'^\s*namespace\s+([\w.]+)')


def strip_code(line):
    """The line without string literals and // comments, for brace counting."""
    line = re.sub(r'"(?:\\.|[^"\\])*"', '""', line)
    i = line.find('//')
    return line if i < 0 else line[:i]


def src_files():
    for root, dirs, files in os.walk(SRC):
        dirs[:] = [d for d in dirs if d not in ('bin', 'obj')]
        for fn in files:
            if fn.endswith('.cs') and not fn.endswith('.g.cs'):
                yield os.path.join(root, fn)


def top_classes(lines):
    """(namespace, name, partial, body lines) of each class declared at the top of a namespace."""
    out = []
    ns_stack = []  # (namespace, depth at which it was opened)
    depth = 0
    i = 0
    pending_ns = None
    while i < len(lines):
        line = lines[i]
        m = NS_RE.match(line)
        if m and depth == (ns_stack[-1][1] + 1 if ns_stack else 0):
            pending_ns = m.group(1)
        cm = CLASS_RE.match(line)
        cur_ns = ns_stack[-1][0] if ns_stack else ''
        top_depth = ns_stack[-1][1] + 1 if ns_stack else 0
        if cm and depth == top_depth:
            # collect the class up to its closing brace
            start = i
            d = 0
            opened = False
            while i < len(lines):
                code = strip_code(lines[i])
                d += code.count('{') - code.count('}')
                if '{' in code:
                    opened = True
                if opened and d == 0:
                    break
                i += 1
            out.append((cur_ns, cm.group(3), bool(cm.group(2)), lines[start:i + 1]))
            i += 1
            continue
        code = strip_code(line)
        for ch in code:
            if ch == '{':
                depth += 1
                if pending_ns is not None:
                    ns_stack.append((pending_ns, depth - 1))
                    pending_ns = None
            elif ch == '}':
                depth -= 1
                if ns_stack and depth == ns_stack[-1][1]:
                    ns_stack.pop()
        i += 1
    return out


def decl_key(line):
    """A key naming the member that a declaration line declares, or None."""
    s = strip_code(line).strip()
    if not s or s.startswith('[') or s.startswith('#'):
        return None
    s = re.sub(r'\s+', ' ', s)
    # explicit interface members: pb::IMessage.Descriptor, pb::IBufferMessage.InternalWriteTo(
    m = re.search(r'(?:\w+::)?(I\w+)\.(\w+)\s*(\(|\{|=>|$)', s)
    if m and not re.match(r'(return|get|set|if|var|foreach|while|throw)\b', s):
        return m.group(1) + '.' + m.group(2)
    if not re.match(r'(public|private|protected|internal|static|partial|readonly|const|override|sealed)\b', s):
        return None
    m = re.match(r'[^(=;{]*?\b(\w+)\s*\(([^)]*)\)?', s)
    head = re.split(r'[=;{]', s)[0]
    if m and '(' in head:
        params = [p.strip().split(' ')[0].split('::')[-1].split('.')[-1] for p in m.group(2).split(',') if p.strip()]
        return m.group(1) + '(' + ','.join(params) + ')'
    m = re.match(r'[^=;{]*?\b(\w+)\s*(=|;|\{|=>|$)', s)
    return m.group(1) if m else None


def members(body):
    """Split a class body (the lines between its braces) into (key, lines) chunks."""
    chunks = []
    cur = []
    key = None
    depth = 0
    in_if = 0
    for line in body:
        code = strip_code(line)
        st = code.strip()
        cur.append(line)
        if depth == 0:
            if st.startswith('#if'):
                in_if += 1
            elif st.startswith('#endif'):
                in_if -= 1
            elif key is None:
                key = decl_key(line)
        depth += code.count('{') - code.count('}')
        if depth == 0 and in_if == 0 and key is not None and (st.endswith('}') or st.endswith(';') or st.startswith('#endif')):
            chunks.append((key, cur))
            cur, key = [], None
    if cur:
        chunks.append((None, cur))
    return chunks


def declared_keys(class_lines):
    body = class_body(class_lines)[1]
    keys = set()
    depth = 0
    for line in body:
        if depth == 0:
            k = decl_key(line)
            if k:
                keys.add(k)
        code = strip_code(line)
        depth += code.count('{') - code.count('}')
    return keys


def class_body(class_lines):
    """(header lines up to the opening brace, body lines, closing line)."""
    for i, line in enumerate(class_lines):
        if '{' in strip_code(line):
            return class_lines[:i + 1], class_lines[i + 1:-1], class_lines[-1]
    raise ValueError('no body')


# what src/ declares: name -> list of (namespace, partial, lines)
declared = {}
for path in src_files():
    with open(path, encoding='utf-8-sig', errors='replace') as f:
        lines = f.read().split('\n')
    for ns, name, partial, cl in top_classes(lines):
        declared.setdefault(name, []).append((ns, partial, cl))


def real_namespace(name, gen_ns):
    found = {ns for ns, _, _ in declared.get(name, [])}
    if len(found) == 1:
        return found.pop()
    return gen_ns


def rename(text, gen_ns):
    def fix(m):
        parts = m.group(1).split('.')
        nsparts = gen_ns.split('.') if gen_ns else []
        if parts[:len(nsparts)] != nsparts or len(parts) <= len(nsparts):
            return m.group(0)
        name = parts[len(nsparts)]
        ns = real_namespace(name, gen_ns)
        if ns == gen_ns:
            return m.group(0)
        return 'global::' + '.'.join((ns.split('.') if ns else []) + parts[len(nsparts):])
    return re.sub(r'global::([\w.]+)', fix, text)


for fn in sorted(os.listdir(GEN)):
    if not fn.endswith('.g.cs'):
        continue
    with open(os.path.join(GEN, fn), encoding='utf-8') as f:
        lines = f.read().split('\n')
    classes = top_classes(lines)
    gen_ns = classes[0][0] if classes else ''
    # where the first class starts (with its doc comment and attributes): the header ends before it
    first = lines.index(classes[0][3][0])
    while first > 0 and lines[first - 1].lstrip().startswith(('///', '[')):
        first -= 1
    header = lines[:first]
    kept = []
    for ns, name, partial, cl in classes:
        # the doc comment and attribute lines that stand before the class in the generated file
        start = lines.index(cl[0])
        pre = []
        j = start - 1
        while j >= 0 and lines[j].lstrip().startswith(('///', '[')):
            pre.insert(0, lines[j])
            j -= 1
        parts = declared.get(name, [])
        if not parts:
            kept.append(pre + cl)
            continue
        if not all(p for _, p, _ in parts):
            continue  # a whole class stands in src/
        have = set()
        for _, _, pcl in parts:
            have |= declared_keys(pcl)
        head, body, close = class_body(cl)
        chunks = [(k, c) for k, c in members(body) if k is None or k not in have]
        if name + '()' in have:
            # the hand half's constructor does not call the partial hook
            chunks = [(k, c) for k, c in chunks if k != 'OnConstruction()']
        if 'WriteTo(CodedOutputStream)' in have:
            chunks = [(k, c) for k, c in chunks if k != 'IBufferMessage.InternalWriteTo']
        if 'MergeFrom(CodedInputStream)' in have:
            chunks = [(k, c) for k, c in chunks if k != 'IBufferMessage.InternalMergeFrom']
        if not any(k for k, _ in chunks):
            continue
        if not any(k and k.startswith('IBufferMessage.') for k, _ in chunks):
            # the hand half does the coded reading and writing: no IBufferMessage here
            text = '\n'.join(head)
            text = re.sub(r'\n#if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE\n\s*, pb::IBufferMessage\n#endif', '', text)
            head = text.split('\n')
        # drop blank lines left at the end of the body
        out = []
        for k, c in chunks:
            out.extend(c)
        while out and not out[-1].strip():
            out.pop()
        kept.append(pre + head + out + [close])
    if not kept:
        continue
    text = '\n'.join(header) + '\n' + '\n\n'.join('\n'.join(k) for k in kept) + '\n'
    if gen_ns:
        text += '\n}\n'
    text += '\n#endregion Designer generated code\n'
    text = rename(text, gen_ns)
    with open(os.path.join(OUT, fn), 'w', encoding='utf-8') as f:
        f.write(text)
    print('kept', fn, ' '.join(re.search(r'class (\w+)', '\n'.join(k)).group(1) for k in kept))
