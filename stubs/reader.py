"""Stand-in for the network RFID reader: python3 stubs/reader.py PORT SERIAL (14 hex digits).
Listens on 127.0.0.1:PORT and serves one connection at a time, as a reader with one network port does.
Each request byte (a device address) is answered with one length byte and the system-info block:
the reader's address, its firmware version, then the 7 bytes of its serial number."""
import socket
import sys

ADDRESS, FIRMWARE = 0x00, 0x10
block = bytes([ADDRESS, FIRMWARE]) + bytes.fromhex(sys.argv[2])
server = socket.create_server(("127.0.0.1", int(sys.argv[1])))
while True:
    connection, _ = server.accept()
    with connection:
        while connection.recv(1):
            connection.sendall(bytes([len(block)]) + block)
