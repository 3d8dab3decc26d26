#!/usr/bin/env python3
"""Stand-in for the erase/duplicator machine on the PC's serial line.

It creates a pseudo-terminal, links it as /dev/ttyS9 (or the TTY given), and reads the
PC's lines (@@SDT@@="yyyyMMdd-HHmmss", @@CMD@@="<10-char command>"). SYSTEM INF is
answered with the boot line, the parameter block and the port states; a batch command
(BRIEF COPY, DISK COPY , FULL ERASE, ... as Form1's Execute sends them) runs that function
over the drives given below: task start, parameter block (the PC clears it at task start),
image-number wait (brief/disk/smart/resize copy and compare), device lines, partition block,
progress, checksums, one result per drive, task end, port states. CANCEL-ALL stops a running
task ("Cancel by User").
Every line sent (>>) and received (<<) is printed.

Start:   python3 machine.py [TTY] [--src A1] [--trg A3,A4] [--bad A4] [--ports 16]
                            [--image 12] [--delay 0.2] [--step 10] [--product NAME]
  TTY      link to create (default /dev/ttyS9; an existing link there is replaced)
  --src    source slot of the copy/compare functions (erase functions use only --trg)
  --trg    target slots, comma separated: A1..A8, B1..B8 or a slot number 0..119
  --bad    slots that fail; a bad source fails every drive of a copy/compare
  --ports  total ports reported at boot; --image the image number chosen on the machine
  --delay  seconds between lines; --step progress step in percent
The PC opens the link with Mono under LD_PRELOAD=libttyioctl.so (see ttyioctl.c).
"""
import argparse, os, re, signal, sys, threading, time, tty, zlib

FUNCS = {"BRIEF COPY": "BRIEF COPY", "BRIEF COMP": "BRIEF COMPARE", "BRIEFCPYCM": "BRIEF COPY & COMPARE",
         "DISK COPY": "DISK COPY", "DISK COMP": "DISK COMPARE", "DISKCPYCMP": "DISK COPY & COMPARE",
         "SMART COPY": "SMART COPY", "SMART COMP": "SMART COMPARE", "SMARTCPYCM": "SMART COPY & COMPARE",
         "AREA COPY": "AREA COPY", "AREA COMP": "AREA COMPARE", "AREACPYCMP": "AREA COPY & COMPARE",
         "RATIO COPY": "RATIO COPY", "RATIO COMP": "RATIO COMPARE", "RATIOCPYCM": "RATIO COPY & COMPARE",
         "RESIZE CPY": "RESIZE COPY", "QUICKERASE": "QUICK ERASE", "FULL ERASE": "DISK ERASE",
         "DOD ERASE": "DOD ERASE", "AREA ERASE": "AREA ERASE", "RATIOERASE": "RATIO ERASE"}

ap = argparse.ArgumentParser(description="serial machine stand-in")
ap.add_argument("tty", nargs="?", default="/dev/ttyS9")
ap.add_argument("--src", default="A1")
ap.add_argument("--trg", default="A3,A4", type=lambda s: [x for x in s.split(",") if x])
ap.add_argument("--bad", default=[], type=lambda s: [x for x in s.split(",") if x])
ap.add_argument("--ports", default=16, type=int)
ap.add_argument("--image", default=12, type=int)
ap.add_argument("--delay", default=0.2, type=float)
ap.add_argument("--step", default=10, type=int)
ap.add_argument("--product", default=None)
args = ap.parse_args()

lock = threading.Lock()
cancel = threading.Event()
task = None


def index(slot):
    """A1..A8 -> 0..7, B1..B8 -> 8..15, a number stays itself (the PC's slot mapping)."""
    return "AB".index(slot[0]) * 8 + int(slot[1:]) - 1 if slot[0] in "AB" else int(slot)


def drive(slot):
    """Model, serial, firmware and sector count of the drive in a slot, derived from its name."""
    c = zlib.crc32(slot.encode())
    sectors = (976773168, 1953525168)[c % 2]
    return "SIMDISK %dGB-%s" % (sectors // 1953125, slot), "SN%08X" % c, "FW%02d" % (c % 90 + 10), sectors


def send(*lines):
    for line in lines:
        with lock:
            os.write(master, (line + "\r\n").encode())
        print(">>", line, flush=True)
        time.sleep(args.delay)


def states(slots, word):
    send(*["BI:00,%3d)SATA CH %s" % (index(s), word(s) if callable(word) else word) for s in slots])


def parameters():
    send("##PARA_START", "Source Port : " + args.src, "Target Ports : " + " ".join(args.trg),
         "Image Number : %d" % args.image, "Sector Size : 512", "##PARA_END")


def system_info():
    send("##BOOTSTART::(%s)::(BOOT)::(%d)::(HW1.0)::(FW2.3)::(ENGLISH)" % (args.product or "SIM-%d" % args.ports, args.ports))
    parameters()
    used = [args.src] + args.trg
    states([str(i) for i in range(args.ports)], lambda s: "Ready" if int(s) in map(index, used) else "Empty")


def run(func):
    copy = not func.endswith("ERASE")
    src = [args.src] if copy else []
    drives = src + args.trg
    send("###STARTTASK", "Select Function : " + func)
    parameters()
    if copy and func.split()[0] in ("BRIEF", "DISK", "SMART", "RESIZE"):
        send("BI:00,Waiting select image number for " + func.title())
        time.sleep(10 * args.delay)
        send("BI:00,Use Select Image:%d" % args.image)
    states(drives, "Analyze")
    send("SLOG_S::")
    send(*["%s(%s)(%s)(%s)(%s)(%d)(512)" % (("SRC" if d in src else "TRG", d) + drive(d)) for d in drives])
    send("SLOG_E::")
    if copy:
        n = drive(args.src)[3]
        send("##PARTITION INFO START",
             "Log Index : 1, Partition Type : 07 NTFS", "Start : 2048, End : 206847, Sector : 204800, Data : 64",
             "Log Index : 2, Partition Type : 83 LINUX", "Start : 206848, End : %d, Sector : %d, Data : %d" % (n - 1, n - 206848, n // 6144),
             "##PARTITION INFO END")
    states(drives, "Active")
    result = "Cancel by User"
    for p in list(range(0, 100, max(args.step, 1))) + [100]:
        if cancel.is_set():
            break
        send("@@TS@@01A%-7.7s%3d%%%3dMBs" % (func.split()[-1][:5] + "01", p, 100 + p % 7 * 10))
    else:
        result = None
    fail = {d for d in drives if d in args.bad or (copy and args.src in args.bad)}
    base = drive(args.src)[1] if copy else "ERASED"
    for d in drives:
        if result is None:
            kind = "Source" if d in src else "Target"
            data = (base + ("" if d not in fail else d)).encode()
            send("#%s %s CheckSum :%08X" % (d, kind, zlib.adler32(data)), "#%s %s CheckCRC32 :%08X" % (d, kind, zlib.crc32(data)))
    for d in drives:
        r = result or ("FAIL" if d in fail else "PASS")
        send("%s%3s=>(%s)::(%s)::S/N:(%s)" % ("SOURCE" if d in src else "TARGET", d, func, r, drive(d)[1]))
    send("##TASK END", "###ENDTASK")
    states(drives, lambda s: "Error" if s in fail and not result else "Ready")


def command(cmd):
    global task
    if cmd == "SYSTEM INF":
        threading.Thread(target=system_info, daemon=True).start()
    elif cmd == "CANCEL-ALL":
        if task and task.is_alive():
            cancel.set()
        else:
            threading.Thread(target=states, args=([args.src] + args.trg, "Ready"), daemon=True).start()
    elif cmd in FUNCS and not (task and task.is_alive()):
        cancel.clear()
        task = threading.Thread(target=run, args=(FUNCS[cmd],), daemon=True)
        task.start()
    else:
        print("-- ignored (unknown command or task running):", cmd, flush=True)


master, slave = os.openpty()
tty.setraw(slave)
if os.path.islink(args.tty):
    os.remove(args.tty)
os.symlink(os.ttyname(slave), args.tty)
signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
print("machine on", args.tty, "->", os.ttyname(slave), flush=True)
try:
    buf = b""
    while True:
        buf += os.read(master, 4096)
        while b"\n" in buf:
            line, buf = buf.split(b"\n", 1)
            line = line.decode("ascii", "replace").strip("\r")
            print("<<", line, flush=True)
            m = re.match(r'@@CMD@@="(.*)"', line)
            if m:
                command(m.group(1).strip())
finally:
    os.remove(args.tty)
