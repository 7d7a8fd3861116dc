// Stand-in for Lidgren.Network's NetBuffer, the bit buffer under NetOutgoingMessage and
// NetIncomingMessage. Values are written one after another, little-endian; a bool takes a single
// bit, so what follows it is not byte-aligned. Strings are a 7-bit-encoded byte count and UTF-8;
// an endpoint is its address length, address bytes and port. Reading past the written length
// throws NetException.
using System;
using System.Net;
using System.Text;

namespace Lidgren.Network
{
	public class NetBuffer
	{
		byte[] m_data = new byte[16];
		int m_bit_length;
		int m_read_position;

		// The backing array, which can be longer than the bytes written.
		public byte[] Data
		{
			get { return m_data; }
			// A null array is replaced by an empty one here, unlike Lidgren.Network, which keeps
			// the array it is given.
			set { m_data = value ?? new byte[0]; }
		}

		internal int LengthBits
		{
			get { return m_bit_length; }
			// Setting the length here never grows m_data, unlike Lidgren.Network, which enlarges
			// its buffer to fit the new length. check caps every read at the array's size, so a
			// length set past the array makes reads throw NetException rather than read bytes that
			// are not there.
			set { m_bit_length = value; }
		}

		public int LengthBytes
		{
			get { return (m_bit_length + 7) >> 3; }
			// This setter does not grow m_data either. Setting 40 gives 320 bits but leaves the
			// default 16-byte array as it is, so reads stop after 128 bits.
			set { m_bit_length = value * 8; }
		}

		internal int Position
		{
			get { return m_read_position; }
			set { m_read_position = value; }
		}

		public int PositionInBytes
		{
			get { return m_read_position >> 3; }
		}

		//------------------------------------------------------------------ writing

		void ensure(int bits)
		{
			int bytes = (bits + 7) >> 3;
			if (m_data.Length < bytes)
			{
				Array.Resize(ref m_data, Math.Max(bytes, m_data.Length * 2));
			}
		}

		void write_bit(bool value)
		{
			ensure(m_bit_length + 1);
			int pos = m_bit_length >> 3;
			int off = m_bit_length & 7;
			if (value)
			{
				m_data[pos] |= (byte)(1 << off);
			}
			else
			{
				m_data[pos] &= (byte)~(1 << off);
			}
			m_bit_length++;
		}

		void write_byte(byte value)
		{
			ensure(m_bit_length + 8);
			int pos = m_bit_length >> 3;
			int off = m_bit_length & 7;
			if (0 == off)
			{
				m_data[pos] = value;
			}
			else
			{
				m_data[pos] = (byte)((m_data[pos] & ((1 << off) - 1)) | (value << off));
				m_data[pos + 1] = (byte)(value >> (8 - off));
			}
			m_bit_length += 8;
		}

		void write_le(ulong value, int bytes)
		{
			for (int i = 0; i < bytes; i++)
			{
				write_byte((byte)(value >> (8 * i)));
			}
		}

		public void Write(bool value) { write_bit(value); }
		public void Write(byte value) { write_byte(value); }
		public void Write(short value) { write_le((ulong)value, 2); }
		public void Write(ushort value) { write_le(value, 2); }
		public void Write(int value) { write_le((ulong)value, 4); }
		public void Write(long value) { write_le((ulong)value, 8); }
		public void Write(ulong value) { write_le(value, 8); }
		public void Write(float value) { write_le((uint)BitConverter.SingleToInt32Bits(value), 4); }
		public void Write(double value) { write_le((ulong)BitConverter.DoubleToInt64Bits(value), 8); }

		public void Write(byte[] source)
		{
			if (null == source)
			{
				throw new ArgumentNullException("source");
			}
			foreach (byte b in source)
			{
				write_byte(b);
			}
		}

		// A null string is written as an empty one.
		public void Write(string source)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(source ?? string.Empty);
			uint n = (uint)bytes.Length;
			while (0x80 <= n)
			{
				write_byte((byte)(n | 0x80));
				n >>= 7;
			}
			write_byte((byte)n);
			Write(bytes);
		}

		public void Write(IPEndPoint endpoint)
		{
			byte[] address = endpoint.Address.GetAddressBytes();
			write_byte((byte)address.Length);
			Write(address);
			Write((ushort)endpoint.Port);
		}

		// Appends every bit written to the other buffer.
		public void Write(NetBuffer buffer)
		{
			int bits = buffer.m_bit_length;
			byte[] data = buffer.m_data;
			for (int i = 0; i < bits >> 3; i++)
			{
				write_byte(data[i]);
			}
			for (int i = bits & ~7; i < bits; i++)
			{
				write_bit(0 != (data[i >> 3] & (1 << (i & 7))));
			}
		}

		//------------------------------------------------------------------ reading

		void check(int bits)
		{
			int limit = Math.Min(m_bit_length, m_data.Length * 8);
			if (bits < 0 || limit - m_read_position < bits)
			{
				throw new NetException("Trying to read past the buffer size - the reads do not match the writes");
			}
		}

		bool read_bit()
		{
			check(1);
			bool value = 0 != (m_data[m_read_position >> 3] & (1 << (m_read_position & 7)));
			m_read_position++;
			return value;
		}

		byte read_byte()
		{
			check(8);
			int pos = m_read_position >> 3;
			int off = m_read_position & 7;
			byte value;
			if (0 == off)
			{
				value = m_data[pos];
			}
			else
			{
				value = (byte)((m_data[pos] >> off) | (m_data[pos + 1] << (8 - off)));
			}
			m_read_position += 8;
			return value;
		}

		ulong read_le(int bytes)
		{
			check(bytes * 8);
			ulong value = 0;
			for (int i = 0; i < bytes; i++)
			{
				value |= (ulong)read_byte() << (8 * i);
			}
			return value;
		}

		public bool ReadBoolean() { return read_bit(); }
		public byte ReadByte() { return read_byte(); }
		public short ReadInt16() { return (short)read_le(2); }
		public ushort ReadUInt16() { return (ushort)read_le(2); }
		public int ReadInt32() { return (int)read_le(4); }
		public long ReadInt64() { return (long)read_le(8); }
		public ulong ReadUInt64() { return read_le(8); }
		public float ReadFloat() { return BitConverter.Int32BitsToSingle((int)read_le(4)); }
		public double ReadDouble() { return BitConverter.Int64BitsToDouble((long)read_le(8)); }

		public byte[] ReadBytes(int count)
		{
			check(count * 8);
			byte[] bytes = new byte[count];
			for (int i = 0; i < count; i++)
			{
				bytes[i] = read_byte();
			}
			return bytes;
		}

		public string ReadString()
		{
			uint n = 0;
			int shift = 0;
			byte b;
			do
			{
				b = read_byte();
				n |= (uint)(b & 0x7f) << shift;
				shift += 7;
			}
			while (0 != (b & 0x80) && shift < 35);
			if (int.MaxValue / 8 < n)
			{
				throw new NetException("Trying to read past the buffer size - the string is longer than the message");
			}
			return Encoding.UTF8.GetString(ReadBytes((int)n));
		}

		public IPEndPoint ReadIPEndpoint()
		{
			byte[] address = ReadBytes(read_byte());
			int port = ReadUInt16();
			return new IPEndPoint(new IPAddress(address), port);
		}

		// The Int16 at the read position, which stays where it is.
		public short PeekInt16()
		{
			int position = m_read_position;
			short value = ReadInt16();
			m_read_position = position;
			return value;
		}
	}
}
