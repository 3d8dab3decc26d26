#!/usr/bin/env python3
"""Stand-in for one ECB board of the erase machine, on TCP.

Connects to the PC's socket server (Socket Manager > Socket Start, port 30), prints what the PC
sends (the handshake text as received, the 0x1050 date/time frame decoded, any other frame in hex),
then reports as a board does: client info (0x1003), board info (0x1031), and for each slot a job:
status 1 (start), device summary (0x1091), status 2 with growing TotalXferLba and estimated time
(0x1095), then status 6 (shown as Pass) or, for a bad slot, 5 (shown as Fail) part way; with text
lines (0x1020) AM(b)(s)STARTTASK, AS(...), AM(b)(s) progress, AT(...)R(Pass|Fail), AM(b)(s)ENDTASK.
The security modes (3, 4, 5) erase inside the drive: no LBA progress, one estimated time at the
start (the panel counts it down), then the end status.
Model, serial, firmware and capacity are derived from the board and slot numbers.
Then it stays connected until the PC closes the connection or Ctrl+C.

Start:  python3 stubs/board.py [--host 127.0.0.1] [--port 30] [--board 0] --slots 0,1,2 [--bad 2]
                               [--mode 2] [--seconds 20]
"""
import argparse
import socket
import struct
import sys
import threading
import time
import zlib

MAGIC = 0xFEFAFEFD
MAGIC_BYTES = struct.pack('<I', MAGIC)
HEADER = struct.Struct('<IB3sIIII')  # ID, BeginLaunch, SenseCode[3], SerialIndex, Length, Type, CRC32
MODES = ['NORMAL', 'NSA', 'DOD', 'SECURITY', 'ENH_SECURITY', 'SECURITY_COMBO', 'SSD_SPECIAL']
STEPS = 10


def reader(sock):
    """Prints everything the PC sends until it closes the connection."""
    buf = b''
    while True:
        try:
            data = sock.recv(65536)
        except OSError:
            data = b''
        if not data:
            print('PC closed the connection', flush=True)
            return
        buf += data
        while buf:
            if not buf.startswith(MAGIC_BYTES):
                i = buf.find(MAGIC_BYTES)
                text, buf = (buf, b'') if i < 0 else (buf[:i], buf[i:])
                sys.stdout.buffer.write(b'PC text: ' + text + b'\n')
                sys.stdout.flush()
                continue
            if len(buf) < HEADER.size:
                break
            _, launch, _, serial, length, kind, _ = HEADER.unpack_from(buf)
            if len(buf) < HEADER.size + length:
                break
            payload, buf = buf[HEADER.size:HEADER.size + length], buf[HEADER.size + length:]
            if kind == 0x1050 and length >= 16:
                y, mo, dow, d, h, mi, s, ms = struct.unpack_from('<8H', payload)
                print(f'PC date/time 0x1050 (BeginLaunch {launch}, SerialIndex {serial}): '
                      f'{y:04}-{mo:02}-{d:02} {h:02}:{mi:02}:{s:02}.{ms:03}, day of week {dow}', flush=True)
            else:
                print(f'PC frame 0x{kind:04X} (BeginLaunch {launch}, {length} bytes): {payload.hex()}', flush=True)


class Board:
    def __init__(self, sock, board):
        self.sock, self.board, self.serial = sock, board, 0

    def send(self, kind, payload, gap=0.05):
        """One frame per send; the gap keeps frames in separate reads and in order on the PC."""
        self.serial += 1
        self.sock.sendall(HEADER.pack(MAGIC, 0, b'', self.serial, len(payload), kind, zlib.crc32(payload)) + payload)
        time.sleep(gap)

    def text(self, line):
        print('-> ' + line, flush=True)
        self.send(0x1020, (line + '\r\n').encode(), 0.25)

    def status(self, slot, kind, mode, sectors, xfer):
        print(f'-> status {kind} slot {slot} LBA {xfer}/{sectors}', flush=True)
        # DcDeviceID, StatusType, EraseType, IsIdeDevice, IsSataDevice, Reserved[3], TotalCapacity, TotalXferLba
        self.send(0x1093, struct.pack('<BBBBB3sQQ', slot, kind, mode, 0, 1, b'', sectors, xfer))


def disk(board, slot):
    """Model, serial, firmware and sector count of the disk in a slot."""
    gb = 250 * (1 + slot % 4)
    return f'SIM-DISK {gb}GB', f'SB{board:02d}S{slot:03d}{gb:04d}', f'FW{slot % 10}.{board % 10}', gb * 10**9 // 512


def main():
    ap = argparse.ArgumentParser(description='ECB board stand-in on TCP')
    ap.add_argument('--host', default='127.0.0.1')
    ap.add_argument('--port', type=int, default=30)
    ap.add_argument('--board', type=int, default=0, help='board index (BoardIndex, first group of AS/AT/AM)')
    ap.add_argument('--slots', default='0', help='slots with a disk, e.g. 0,1,2 (0..119)')
    ap.add_argument('--bad', default='', help='slots whose job fails, e.g. 2')
    ap.add_argument('--mode', type=int, default=0, help='erase type 0..6 (%s)' % ', '.join(MODES))
    ap.add_argument('--seconds', type=float, default=20, help='length of the job')
    a = ap.parse_args()
    slots = [int(s) for s in a.slots.split(',') if s]
    bad = {int(s) for s in a.bad.split(',') if s}
    mode_name = MODES[a.mode]
    secure = a.mode in (3, 4, 5)

    sock = socket.create_connection((a.host, a.port))
    print(f'connected to {a.host}:{a.port} from {sock.getsockname()[0]}', flush=True)
    listener = threading.Thread(target=reader, args=(sock,), daemon=True)
    listener.start()
    time.sleep(1.5)  # handshake text, then the date/time frame 500 ms later
    b = Board(sock, a.board)

    ip = socket.inet_aton(sock.getsockname()[0])
    mac = bytes([0x02, 0xEC, 0xB0, 0, 0, a.board & 0xFF])
    b.send(0x1003, struct.pack('<16sHH6s2s4s4s4s32s', f'ECB-{a.board:02d}'.encode(), 1, 0, mac, b'', ip,
                               ip[:3] + b'\x01', b'\xff\0\0\0', b''))
    b.send(0x1031, struct.pack('<HH20s4s4scB6s', 1, len(slots), f'ECB BOARD {a.board:02d}'.encode(),
                               b'1.00', b'%04d' % (a.board + 1), b'a', a.board & 0xFF, b''))

    for slot in slots:
        model, serial, firmware, sectors = disk(a.board, slot)
        b.text(f'AM({a.board})({slot})STARTTASK')
        b.status(slot, 1, a.mode, sectors, 0)
        b.send(0x1091, struct.pack('<B3s12s28s8s36sQII', slot, b'', b'ATA', model.encode(), firmware.encode(),
                                   serial.encode(), sectors, 512, 1))
        b.text(f'AS({a.board})({slot})({mode_name})(SATA)({model})({serial})({firmware})(512)({sectors})')
        if secure:  # busy with the erase type, no LBA transferred, then the whole time to count down
            b.status(slot, 2, a.mode, sectors, 0)
            b.send(0x1095, struct.pack('<B3sI', slot, b'', max(1, round(a.seconds))))

    running = list(slots)
    for step in range(1, STEPS + 1):
        t0 = time.time()
        for slot in list(running):
            model, serial, firmware, sectors = disk(a.board, slot)
            xfer = 0 if secure else sectors * step // STEPS
            failed = slot in bad and step == STEPS * 6 // 10
            if failed or step == STEPS:
                b.status(slot, 5 if failed else 6, a.mode, sectors, xfer)
                b.text(f'AM({a.board})({slot}) {mode_name} ' + (('erase error' if secure else f'write error at LBA {xfer}') if failed else 'done'))
                b.text(f'AT({a.board})({slot})({mode_name})(SATA)({serial})R({"Fail" if failed else "Pass"})')
                b.text(f'AM({a.board})({slot})ENDTASK')
                running.remove(slot)
                continue
            if secure:
                b.text(f'AM({a.board})({slot}) {mode_name} {step * 100 // STEPS}%')
                continue
            b.status(slot, 2, a.mode, sectors, xfer)
            b.send(0x1095, struct.pack('<B3sI', slot, b'', max(1, round(a.seconds * (STEPS - step) / STEPS))))
            b.text(f'AM({a.board})({slot}) {mode_name} {step * 100 // STEPS}% LBA {xfer}/{sectors}')
        time.sleep(max(0.0, a.seconds / STEPS - (time.time() - t0)))

    print('job done; staying connected (Ctrl+C to quit)', flush=True)
    try:
        while listener.is_alive():
            listener.join(0.5)
    except KeyboardInterrupt:
        pass
    sock.close()


if __name__ == '__main__':
    main()
