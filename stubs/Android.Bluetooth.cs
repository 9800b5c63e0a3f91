// Stand-in for Mono.Android's Android.Bluetooth and the Java types it uses: the paired target is the
// HOST:PORT in the setting BLUETOOTH_TARGET, and its serial link a TCP connection to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Java.Util;

namespace Android.Bluetooth
{
	public class BluetoothAdapter
	{
		public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

		public ICollection<BluetoothDevice> BondedDevices
		{
			get
			{
				string target = Environment.GetEnvironmentVariable("BLUETOOTH_TARGET");
				return string.IsNullOrEmpty(target) ? new List<BluetoothDevice>() : new List<BluetoothDevice> { new BluetoothDevice(target) };
			}
		}
	}

	public class BluetoothDevice
	{
		readonly string address;

		internal BluetoothDevice(string address) => this.address = address;

		public BluetoothSocket CreateRfcommSocketToServiceRecord(UUID uuid) => new BluetoothSocket(address);
	}

	public class BluetoothSocket : IDisposable
	{
		readonly string address;
		readonly TcpClient client = new TcpClient();

		internal BluetoothSocket(string address) => this.address = address;

		public Stream InputStream { get; private set; }

		public void Connect()
		{
			int colon = address.LastIndexOf(':');
			try
			{
				client.Connect(address.Substring(0, colon), int.Parse(address.Substring(colon + 1)));
			}
			catch (SocketException e)
			{
				throw new Java.IO.IOException(e.Message);
			}
			InputStream = new Runtime.InputStreamInvoker(client.GetStream());
		}

		public void Close() => client.Close();

		public void Dispose() => client.Dispose();
	}
}

namespace Android.Runtime
{
	// The stream that BluetoothSocket.InputStream hands out. It also tells the host when the app's
	// reading thread sits in Read, so that the host can time what the target sends.
	public class InputStreamInvoker : Stream
	{
		readonly Stream input;
		readonly object gate = new object();
		bool reading;
		int reads;

		internal InputStreamInvoker(Stream input) => this.input = input;

		public override int Read(byte[] buffer, int offset, int count)
		{
			lock (gate)
			{
				reading = true;
				Monitor.PulseAll(gate);
			}
			try
			{
				return input.Read(buffer, offset, count);
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException)
			{
				throw new Java.IO.IOException(e.Message);
			}
			finally
			{
				lock (gate)
				{
					reading = false;
					reads++;
					Monitor.PulseAll(gate);
				}
			}
		}

		// Waits (up to timeout ms) until the reader sits in Read after at least minReads reads; returns the reads done.
		public int AwaitReader(int minReads, int timeout)
		{
			lock (gate)
			{
				var end = DateTime.UtcNow.AddMilliseconds(timeout);
				while (!(reading && reads >= minReads) && DateTime.UtcNow < end)
					Monitor.Wait(gate, end - DateTime.UtcNow);
				return reads;
			}
		}

		public override bool CanRead => true;
		public override bool CanSeek => false;
		public override bool CanWrite => false;
		public override long Length => throw new NotSupportedException();
		public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public override void Flush() { }
		public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
		public override void SetLength(long value) => throw new NotSupportedException();
		public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
	}
}

namespace Java.IO
{
	public class IOException : Exception
	{
		public IOException(string message) : base(message) { }
	}
}

namespace Java.Lang
{
	public class Thread
	{
		public virtual void Run() { }

		public void Start() => new System.Threading.Thread(Run) { IsBackground = true }.Start();

		public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);
	}
}

namespace Java.Util
{
	public sealed class UUID
	{
		readonly Guid value;

		UUID(Guid value) => this.value = value;

		public static UUID FromString(string name) => new UUID(Guid.Parse(name));
	}
}
