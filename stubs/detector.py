#!/usr/bin/env python3
"""Stand-in for the ELS detector (a device, not rebuilt here): answers the serial frames the
driver's ComForm sends, on one end of a pty pair.

It keeps the setpoints it is sent, moves the actual values toward them, reports ready when they
are reached in run mode, fills a sample buffer from its own clock (a baseline and a peak now and
then) and can be told to report an error code: write the code into the file named by --error-file
(an empty or missing file means no error). Every request is logged to standard output as
"<seconds> <command> <data>".

usage: detector.py DEVICE [--ice] [--rate 0A|28|50] [--error-file PATH] [--counter N] [--refuse-buffer N]
(--counter: the 16-bit sample counter's value after a buffer reset, 0 by default;
--refuse-buffer: the Nth buffered-data request is answered NACK, as a request garbled on the line)
"""
import math
import os
import struct
import sys
import time
import tty

STX, ETX, ACK, NACK = 0x02, 0x03, 0x06, 0x15


def checksum(body):
    total = sum(body)
    return b"%02X" % ((total + total // 256) % 256)


def frame(command, index, data):
    body = b"01" + command + index + data
    return bytes([STX]) + body + checksum(body) + bytes([ETX])


def hex_float(value):
    return struct.pack(">f", value).hex().upper().encode()


def hex_byte(value):
    return b"000000%02X" % (int(value) & 0xFF)


class Detector:
    def __init__(self, ice, rate, error_file, counter, refuse_buffer=0):
        self.counter = counter
        self.refuse_buffer = refuse_buffer
        self.buffer_requests = 0
        self.start = time.time()
        self.ice = ice
        self.rate_code = int(rate, 16)
        self.hz = {0x0A: 100.0, 0x28: 25.0, 0x50: 12.5}.get(self.rate_code, 25.0)
        self.error_file = error_file
        self.mode = 0
        self.setpoint = {"neb": 30.0, "evap": 30.0, "flow": 1.6, "led": 100, "gain": 1.0, "smooth": 30}
        self.actual = {"neb": 22.0, "evap": 22.0, "flow": 0.0}
        self.keypad = 0
        self.autozero_until = 0.0
        self.offset = 0
        self.last = time.time()
        self.reset_buffer()
        self.last_buffer_reply = b""

    def reset_buffer(self):
        self.buffer_start = time.time()
        self.taken = 0

    def error_code(self):
        try:
            with open(self.error_file) as f:
                text = f.read().strip()
            return int(text) if text else 0
        except (OSError, ValueError, TypeError):
            return 0

    def settle(self):
        """Moves the actual values toward their setpoints: 5 degrees and 0.5 SLM a second."""
        now = time.time()
        step = now - self.last
        self.last = now
        for key, speed in (("neb", 5.0), ("evap", 5.0), ("flow", 0.5)):
            target = self.setpoint[key] if key == "flow" or self.setpoint[key] > 0 else 22.0
            if self.mode == 0 and key == "flow":
                target = 0.0
            difference = target - self.actual[key]
            self.actual[key] += max(-speed * step, min(speed * step, difference))

    def ready(self):
        reached = all(self.setpoint[k] == 0 or abs(self.actual[k] - self.setpoint[k]) < 0.5 for k in ("neb", "evap"))
        return self.mode == 1 and reached and abs(self.actual["flow"] - self.setpoint["flow"]) < 0.05

    def status(self):
        code = self.error_code()
        bits = self.mode
        bits |= 2 if code else 0
        bits |= 4 if self.ready() and not code else 0
        bits |= 8 if time.time() < self.autozero_until else 0
        bits |= 16 if self.ice else 0
        bits |= 32 if self.hz == 25.0 else 0
        return b"0000%02X%02X" % (code & 0xFF, bits)

    def sample(self, index):
        """Signal at a sample index: a baseline with a little noise and a peak every 30 s."""
        seconds = index / self.hz
        peak = 400000 * math.exp(-((seconds % 30.0) - 15.0) ** 2 / 2.0)
        noise = 50 * math.sin(index * 1.7)
        return max(0, min(0xFFFFFF, int(100000 + peak + noise - self.offset)))

    def buffered(self, most):
        available = int((time.time() - self.buffer_start) * self.hz)
        count = max(0, min(most, available - self.taken))
        raw = b"".join(struct.pack(">I", self.sample(self.taken + i))[1:] for i in range(count))
        self.taken += count
        return struct.pack(">H", (self.counter + self.taken) % 65536) + raw

    def answer(self, command, data):
        self.settle()
        value = int(data, 16) if data else 0
        last_byte = value & 0xFF
        as_float = struct.unpack(">f", bytes.fromhex(data.decode()))[0] if data else 0.0
        c = command.decode()
        if c in ("80", "83"):
            self.buffer_requests += 1
            if self.buffer_requests == self.refuse_buffer:
                return bytes([NACK])
            self.last_buffer_reply = self.buffered(8 if c == "80" else 80)
        if c in ("80", "81", "83", "84"):
            return frame(command, b"%02X" % len(self.last_buffer_reply), self.last_buffer_reply)
        if c == "82":
            self.reset_buffer()
            return bytes([ACK])
        setters = {"00": ("mode", last_byte), "01": ("evap", last_byte), "02": ("neb", last_byte),
                   "03": ("flow", round(as_float + 0.8, 3)), "0D": ("led", last_byte),
                   "16": ("gain", as_float), "18": ("smooth", last_byte)}
        if c in setters:
            key, new = setters[c]
            if key == "mode":
                self.mode = new
            else:
                self.setpoint[key] = new
            return bytes([ACK])
        if c == "04":
            self.autozero_until = time.time() + 0.3
            self.offset = self.sample(self.taken) + self.offset - 1000
            return bytes([ACK])
        if c == "11":
            self.keypad = last_byte
            return bytes([ACK])
        if c in ("0F", "12", "1A", "1C"):
            return bytes([ACK])
        replies = {
            "05": lambda: self.status(),
            "06": lambda: hex_byte(self.setpoint["evap"]),
            "07": lambda: hex_byte(self.setpoint["neb"]),
            "08": lambda: hex_float(self.setpoint["flow"] - 0.8),
            "09": lambda: hex_float(self.actual["evap"]),
            "0A": lambda: hex_float(self.actual["neb"]),
            "0B": lambda: hex_float(self.actual["flow"]),
            "0C": lambda: hex_float(self.sample(self.taken) / 1000.0),
            "0E": lambda: hex_byte(self.setpoint["led"]),
            "10": lambda: hex_byte(1),
            "14": lambda: hex_byte(self.error_code()),
            "15": lambda: b"00010203",
            "17": lambda: hex_float(self.setpoint["gain"]),
            "19": lambda: hex_byte(self.setpoint["smooth"]),
            "1B": lambda: hex_byte(1),
            "1E": lambda: hex_byte(self.rate_code),
        }
        if c in replies:
            return frame(command, b"00", replies[c]())
        return bytes([NACK])


def main():
    args = sys.argv[1:]
    device = args[0]
    detector = Detector("--ice" in args, args[args.index("--rate") + 1] if "--rate" in args else "28",
                        args[args.index("--error-file") + 1] if "--error-file" in args else None,
                        int(args[args.index("--counter") + 1]) if "--counter" in args else 0,
                        int(args[args.index("--refuse-buffer") + 1]) if "--refuse-buffer" in args else 0)
    fd = os.open(device, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    pending = b""
    while True:
        chunk = os.read(fd, 256)
        if not chunk:
            time.sleep(0.01)
            continue
        pending += chunk
        while True:
            begin = pending.find(bytes([STX]))
            end = pending.find(bytes([ETX]), begin + 1)
            if begin < 0 or end < 0:
                pending = pending[begin:] if begin >= 0 else b""
                break
            body, pending = pending[begin + 1:end], pending[end + 1:]
            if len(body) < 8 or checksum(body[:-2]) != body[-2:]:
                os.write(fd, bytes([NACK]))
                continue
            command, data = body[2:4], body[6:-2]
            print("%.2f %s %s" % (time.time() - detector.start, command.decode(), data.decode()), flush=True)
            os.write(fd, detector.answer(command, data))


if __name__ == "__main__":
    main()
