// Stand-in for Managed DirectX's DirectSound and AudioVideoPlayback: only the members the sound
// engine calls. There is no sound device here, so nothing is heard: each buffer and player opens
// and reads the file it is given (a missing or unreadable file throws), takes the duration from
// the file itself, and keeps its playing, paused and stopped state and its position by the clock.
using System;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX
{
	/// <summary>
	/// Reads the length of a WAV or MP3 file from its own headers.
	/// </summary>
	internal class SoundFile
	{
		internal static double ReadDuration(string fileName)
		{
			byte[] data = File.ReadAllBytes(fileName);
			if (data.Length >= 12 && Text(data, 0, 4) == "RIFF" && Text(data, 8, 4) == "WAVE")
				return WavDuration(data);
			return Mp3Duration(data);
		}

		private static string Text(byte[] data, int offset, int count)
		{
			return System.Text.Encoding.ASCII.GetString(data, offset, count);
		}

		private static double WavDuration(byte[] data)
		{
			int byteRate = 0;
			for (int pos = 12; pos + 8 <= data.Length; )
			{
				string id = Text(data, pos, 4);
				int size = BitConverter.ToInt32(data, pos + 4);
				if (id == "fmt " && pos + 16 <= data.Length)
					byteRate = BitConverter.ToInt32(data, pos + 16);
				else if (id == "data" && byteRate > 0)
					return (double)Math.Min(size, data.Length - pos - 8) / byteRate;
				pos += 8 + size + (size & 1);
			}
			throw new InvalidDataException("Not a readable WAV file.");
		}

		private static readonly int[] mg_Bitrates = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
		private static readonly int[] mg_Bitrates2 = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };

		/// <summary>
		/// An MPEG audio layer III file: the first frame header gives the bit rate, and the
		/// length of the audio after any ID3v2 tag gives the time.
		/// </summary>
		private static double Mp3Duration(byte[] data)
		{
			int start = 0;
			if (data.Length >= 10 && Text(data, 0, 3) == "ID3")
				start = 10 + ((data[6] & 0x7F) << 21 | (data[7] & 0x7F) << 14 | (data[8] & 0x7F) << 7 | (data[9] & 0x7F));
			for (int pos = start; pos + 4 <= data.Length; pos++)
			{
				if (data[pos] != 0xFF || (data[pos + 1] & 0xE0) != 0xE0 || (data[pos + 1] & 0x06) != 0x02)
					continue;
				bool mpeg1 = (data[pos + 1] & 0x18) == 0x18;
				int index = data[pos + 2] >> 4;
				if (index == 0 || index == 15 || ((data[pos + 2] >> 2) & 3) == 3)
					continue;
				int kbps = mpeg1 ? mg_Bitrates[index] : mg_Bitrates2[index];
				return (data.Length - pos) * 8.0 / (kbps * 1000.0);
			}
			throw new InvalidDataException("Not a readable WAV or MP3 file.");
		}
	}
}

namespace Microsoft.DirectX.DirectSound
{
	public enum CooperativeLevel { Normal = 1, Priority = 2, WritePrimary = 4 }

	public enum BufferPlayFlags { Default = 0, Looping = 1 }

	public class Device
	{
		private Control mOwner;

		public void SetCooperativeLevel(Control owner, CooperativeLevel level)
		{
			mOwner = owner;
		}
	}

	public struct BufferStatus
	{
		private bool mPlaying;

		internal BufferStatus(bool playing) { mPlaying = playing; }

		public bool Playing { get { return mPlaying; } }
	}

	public class SecondaryBuffer
	{
		private double mDuration;
		private DateTime mStarted = DateTime.MinValue;
		private bool mLooping;
		private int mVolume;

		public SecondaryBuffer(string fileName, Device device)
		{
			mDuration = Microsoft.DirectX.SoundFile.ReadDuration(fileName);
		}

		public int Volume
		{
			get { return mVolume; }
			set { mVolume = value; }
		}

		public BufferStatus Status
		{
			get
			{
				bool playing = mStarted != DateTime.MinValue &&
					(mLooping || (DateTime.Now - mStarted).TotalSeconds < mDuration);
				return new BufferStatus(playing);
			}
		}

		public void Play(int priority, BufferPlayFlags flags)
		{
			mStarted = DateTime.Now;
			mLooping = (flags & BufferPlayFlags.Looping) != 0;
		}
	}
}

namespace Microsoft.DirectX.AudioVideoPlayback
{
	public class Audio : IDisposable
	{
		private double mDuration;
		private double mPosition;
		private DateTime mStarted;
		private bool mPlaying;
		private bool mPaused;
		private int mVolume;

		public Audio(string fileName)
		{
			mDuration = Microsoft.DirectX.SoundFile.ReadDuration(fileName);
		}

		public int Volume
		{
			get { return mVolume; }
			set { mVolume = value; }
		}

		/// <summary>
		/// The length of the piece, in seconds.
		/// </summary>
		public double Duration { get { return mDuration; } }

		/// <summary>
		/// Where the piece is, in seconds; it stops at the end.
		/// </summary>
		public double CurrentPosition
		{
			get
			{
				double position = mPosition;
				if (mPlaying)
					position += (DateTime.Now - mStarted).TotalSeconds;
				return Math.Min(position, mDuration);
			}
		}

		public bool Paused { get { return mPaused; } }

		/// <summary>
		/// Goes on from where Pause left it, else starts from the beginning, whether or not the
		/// piece is still playing.
		/// </summary>
		public void Play()
		{
			if (!mPaused)
				mPosition = 0;
			mStarted = DateTime.Now;
			mPlaying = true;
			mPaused = false;
		}

		public void Pause()
		{
			mPosition = CurrentPosition;
			mPlaying = false;
			mPaused = true;
		}

		public void Stop()
		{
			mPosition = 0;
			mPlaying = false;
			mPaused = false;
		}

		public void Dispose()
		{
			Stop();
		}
	}
}
