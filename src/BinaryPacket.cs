using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

/// <summary>
/// A command to the database in its plainest in-process form: the command name names a table.
/// Commit with written values appends them to it as a row; Commit without values reads its rows,
/// whose values are then read in order, row by row.
/// </summary>
internal sealed class BinaryPacket
{
    private readonly DbConnection connection;
    private readonly string command;
    private readonly List<object> written = new List<object>();
    private readonly Queue<object> values = new Queue<object>();
    private uint rows;

    public BinaryPacket(DbConnection connection, string command)
    {
        this.connection = connection;
        this.command = command;
    }

    public void Write(string value)
    {
        this.written.Add(value);
    }

    public void Commit()
    {
        if (this.written.Count > 0)
        {
            List<string> marks = new List<string>();
            for (int i = 0; i < this.written.Count; i++)
                marks.Add("@p" + i);
            using (SqliteCommand insert = this.connection.Command("INSERT INTO " + DbConnection.Quote(this.command) + " VALUES (" + string.Join(", ", marks) + ")", this.written))
                insert.ExecuteNonQuery();
            return;
        }
        using (SqliteCommand select = this.connection.Command("SELECT * FROM " + DbConnection.Quote(this.command), this.written))
        using (SqliteDataReader reader = select.ExecuteReader())
        {
            while (reader.Read())
            {
                this.rows++;
                for (int i = 0; i < reader.FieldCount; i++)
                    this.values.Enqueue(reader.GetValue(i));
            }
        }
    }

    public uint ReadCount()
    {
        return this.rows;
    }

    public ushort ReadUInt16()
    {
        return Convert.ToUInt16(this.values.Dequeue());
    }

    public DateTime ReadDate()
    {
        return new FieldValue(this.values.Dequeue()).AsDateTime();
    }

    public byte ReadByte()
    {
        return Convert.ToByte(this.values.Dequeue());
    }

    public string ReadString()
    {
        return new FieldValue(this.values.Dequeue()).AsString();
    }
}
