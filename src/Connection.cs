using System;
public sealed class Connection : DbConnection {
	public void RunCommand(string command) {
		BinaryPacket packet = CreatePacket(StringTable.Get(1764303250), false);
		packet.Write(command);
		packet.Commit();
	}

	public RecordHeader ReadResult() {
		BinaryPacket packet = CreatePacket(StringTable.Get(1764303234), false);
		packet.Commit();
		return ReadHeader(packet);
	}

	public RecordList ReadRecords() {
		BinaryPacket packet = CreatePacket(StringTable.Get(1764303276), false);
		packet.Commit();
		// Each record is read in the order id, start date, end date, kind byte, text, and must
		// match the server's layout.
		uint count = packet.ReadCount();
		RecordList records = new RecordList();
		for (int i = 0; i < count; i++) {
			// The id is a 16-bit unsigned value, so ids run from 0 to 65535.
			int id = packet.ReadUInt16();
			DateTime from = packet.ReadDate();
			DateTime to = packet.ReadDate();
			// The byte is cast without any check, so values outside RecordKind2 pass through
			// unchanged.
			RecordKind2 kind = (RecordKind2)packet.ReadByte();
			string text = packet.ReadString();
			PeriodRecord record = new PeriodRecord(id, from, to, kind, text);
			records.Add(record);
		}
		return records;
	}
}
